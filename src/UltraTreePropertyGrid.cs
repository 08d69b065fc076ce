/*
 * Shows the public properties of one object in an UltraTree, as a two-column grid of Name and
 * Value with a hidden Description column, plus a panel below that shows the selected property's
 * name and description. Setting SelectedObject or clicking the Categorized or Alphabetic toolbar
 * button calls PopulateTree, which clears the tree and rebuilds it. PopulateTree reads the
 * object's property names, categories, descriptions and values through a ReflectionSupport
 * instance. Values that are class instances, other than strings and UltraTree, are expanded
 * recursively into child nodes. VerifySubObject stops a value from being expanded again below a
 * node that already holds it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinTree.Samples
{
	/// <summary>
	/// Displays the properties of an object in a tree, alphabetically or by category.
	/// </summary>
	public class UltraTreePropertyGrid : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel pnlDescription;
		private System.Windows.Forms.Splitter splitter1;
		private UltraTree ultraTree1;

		private System.Windows.Forms.ImageList imageList1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private UltraLabel lblPropertyName;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel1;
		private UltraLabel lblDescription;
		private UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UltraTreePropertyGrid_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UltraTreePropertyGrid_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UltraTreePropertyGrid_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom;

		// Current selected object for the grid to display
		private Object _selectedObject = null;
		/// <summary>
		/// Built on first use by the ReflectionSupport property for the current object;
		/// PopulateTree sets it back to null so the next access wraps the newly selected object.
		/// </summary>
		private ReflectionSupport _reflectionSupport = null;

		/// <summary>
		/// False means alphabetic mode, which matches the Alphabetic button being checked at design
		/// time; only ToolClick changes it.
		/// </summary>
		private bool categorized = false;
		public UltraTreePropertyGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UltraTreePropertyGrid));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Main");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Categorized", "Main");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alphabetic", "Main");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Categorized", "Main");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Alphabetic", "Main");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.lblPropertyName = new Infragistics.Win.Misc.UltraLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.pnlDescription.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // pnlDescription
            // 
            this.pnlDescription.Controls.Add(this.panel1);
            this.pnlDescription.Controls.Add(this.splitter2);
            this.pnlDescription.Controls.Add(this.lblPropertyName);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDescription.Location = new System.Drawing.Point(0, 232);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Size = new System.Drawing.Size(232, 80);
            this.pnlDescription.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 63);
            this.panel1.TabIndex = 3;
            // 
            // lblDescription
            // 
            appearance1.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.lblDescription.Appearance = appearance1;
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Location = new System.Drawing.Point(0, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(232, 63);
            this.lblDescription.TabIndex = 1;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 16);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(232, 1);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            // 
            // lblPropertyName
            // 
            appearance2.FontData.BoldAsString = "True";
            this.lblPropertyName.Appearance = appearance2;
            this.lblPropertyName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPropertyName.Location = new System.Drawing.Point(0, 0);
            this.lblPropertyName.Name = "lblPropertyName";
            this.lblPropertyName.Size = new System.Drawing.Size(232, 16);
            this.lblPropertyName.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 230);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(232, 2);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // ultraTree1
            // 
            this.ultraTree1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraTree1.ColumnSettings.AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.RowEdit;
            this.ultraTree1.ColumnSettings.TabNavigation = Infragistics.Win.UltraWinTree.TabNavigation.Row;
            this.ultraTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTree1.Location = new System.Drawing.Point(0, 31);
            this.ultraTree1.Name = "ultraTree1";
            _override1.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.CellSelect;
            this.ultraTree1.Override = _override1;
            this.ultraTree1.Size = new System.Drawing.Size(232, 199);
            this.ultraTree1.TabIndex = 3;
            this.ultraTree1.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ultraTree1_AfterSelect);
            this.ultraTree1.BeforeCellActivate += new Infragistics.Win.UltraWinTree.BeforeCellActivateEventHandler(this.ultraTree1_BeforeCellActivate);
            this.ultraTree1.AfterCellActivate += new System.EventHandler(this.ultraTree1_AfterCellActivate);
            this.ultraTree1.BeforeCellEnterEditMode += new Infragistics.Win.UltraWinTree.BeforeCellEnterEditModeEventHandler(this.ultraTree1_BeforeCellEnterEditMode);
            this.ultraTree1.AfterCellEnterEditMode += new Infragistics.Win.UltraWinTree.AfterCellEnterEditModeEventHandler(this.ultraTree1_AfterCellEnterEditMode_1);
            this.ultraTree1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraTree1_KeyDown);
            // 
            // _UltraTreePropertyGrid_Toolbars_Dock_Area_Left
            // 
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.Name = "_UltraTreePropertyGrid_Toolbars_Dock_Area_Left";
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 281);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UltraTreePropertyGrid_Toolbars_Dock_Area_Right
            // 
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(232, 31);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.Name = "_UltraTreePropertyGrid_Toolbars_Dock_Area_Right";
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 281);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UltraTreePropertyGrid_Toolbars_Dock_Area_Top
            // 
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.Name = "_UltraTreePropertyGrid_Toolbars_Dock_Area_Top";
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(232, 31);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom
            // 
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 312);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.Name = "_UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom";
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(232, 0);
            this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(20, 20);
            this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
            optionSet1.AllowAllUp = false;
            this.ultraToolbarsManager1.OptionSets.Add(optionSet1);
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            stateButtonTool2.Checked = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2});
            ultraToolbar1.Text = "UltraToolbar1";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            stateButtonTool3.OptionSetKey = "Main";
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            stateButtonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            stateButtonTool3.SharedPropsInternal.Caption = "&Categorized";
            stateButtonTool3.SharedPropsInternal.ToolTipText = "Sort entries by category";
            stateButtonTool4.Checked = true;
            stateButtonTool4.OptionSetKey = "Main";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            stateButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            stateButtonTool4.SharedPropsInternal.Caption = "&Alphabetic";
            stateButtonTool4.SharedPropsInternal.ToolTipText = "Sort entries alphabetically";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool3,
            stateButtonTool4});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // UltraTreePropertyGrid
            // 
            this.Controls.Add(this.ultraTree1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlDescription);
            this.Controls.Add(this._UltraTreePropertyGrid_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UltraTreePropertyGrid_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UltraTreePropertyGrid_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._UltraTreePropertyGrid_Toolbars_Dock_Area_Bottom);
            this.Name = "UltraTreePropertyGrid";
            this.Size = new System.Drawing.Size(232, 312);
            this.pnlDescription.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		public Object SelectedObject
		{
			get
			{
				return _selectedObject;
			}
			set
			{
				// The tree is rebuilt on every assignment, even when the same object is assigned
				// again.
				_selectedObject = value; 
				PopulateTree();
			}
		}


		private ReflectionSupport ReflectionSupport
		{
			get
			{
				// Returns null while no object is selected; PopulateTree returns before reading it
				// in that case.
				if (_reflectionSupport == null && _selectedObject != null)
					_reflectionSupport = new ReflectionSupport(_selectedObject);

				return _reflectionSupport;
			}
		}

		private void PopulateTree()
		{
			Cursor.Current = Cursors.WaitCursor;

			ultraTree1.Nodes.Clear();

			UltraTreeColumnSet columnSet = ultraTree1.ColumnSettings.RootColumnSet;
			columnSet.Columns.Clear();

			// Without this reset, the getter would keep returning the helper for the previously
			// selected object.
			_reflectionSupport = null;

			if(_selectedObject == null)
				return;

			ultraTree1.ViewStyle = ViewStyle.OutlookExpress;
			ultraTree1.Indent = 15;
			ultraTree1.Override.SelectionType = SelectType.Single;
			ultraTree1.ColumnSettings.BorderStyleCell = UIElementBorderStyle.Solid;
			ultraTree1.ColumnSettings.CellAppearance.BorderColor = SystemColors.Control;
			ultraTree1.ColumnSettings.LabelPosition = NodeLayoutLabelPosition.None;
		
			UltraTreeNodeColumn columnName = columnSet.Columns.Add("Name");
			columnName.DataType = typeof(string);
			// Each visible column starts at half the control width, for example 116 pixels when
			// the width is 232; AutoFitColumns then resizes them to fit.
			columnName.LayoutInfo.PreferredCellSize = new Size(this.Width/2, 0);
			
			UltraTreeNodeColumn columnValue = columnSet.Columns.Add("Value");
			columnValue.DataType = typeof(object);
			columnValue.LayoutInfo.PreferredCellSize = new Size(this.Width/2, 0);

			UltraTreeNodeColumn columnDescription = columnSet.Columns.Add("Description");
			// Kept hidden but filled for every property node, so ultraTree1_AfterSelect can read
			// the text for the description label.
			columnDescription.Visible = false;

			ultraTree1.ColumnSettings.AutoFitColumns = AutoFitColumns.ResizeAllColumns;

			// First pass: creates one root node for each distinct non-empty category, so the
			// second pass can find the parent by key. The Exists check skips categories already
			// added.
			if(categorized)
			{
				for(int i=0;i< ReflectionSupport.PropertyNames.Length;i++)
				{
					string propertyName = ReflectionSupport.PropertyNames[i];
					string categoryName = ReflectionSupport.GetPropertyCategory(propertyName);
					if(categoryName.Length == 0 || ultraTree1.Nodes.Exists(categoryName))
						continue;

					AddCategoryNode(categoryName, columnSet);
				}
			}

			for(int i=0;i< ReflectionSupport.PropertyNames.Length;i++)
			{
				string propertyName = ReflectionSupport.PropertyNames[i];
				string description = ReflectionSupport.GetPropertyDescription(propertyName);
				string category = ReflectionSupport.GetPropertyCategory(propertyName);

				UltraTreeNode propertyNode = null;

				// In categorized mode, a property with an empty category gets no node and is
				// skipped by the null check below. In alphabetic mode, every property becomes a
				// root node.
				if(categorized && category.Length > 0)
				{
					UltraTreeNode categoryNode = ultraTree1.GetNodeByKey(category);
					// Property nodes get a null key, so the category nodes are the only root nodes
					// with keys; AfterSelect relies on this to tell the two apart.
					propertyNode = categoryNode.Nodes.Add(null, propertyName);
				}
				else if(!categorized)
					propertyNode = ultraTree1.Nodes.Add(null, propertyName);

				if(propertyNode == null)
					continue;

				propertyNode.SetCellValue(columnName, propertyName);

				object propertyValue = ReflectionSupport.GetPropertyValue(propertyName);						
				propertyNode.SetCellValue(columnValue, propertyValue);

				// Add the description
				propertyNode.SetCellValue(columnDescription, description);

				// Recursively add subobjects
				AddSubObjects(propertyNode, propertyValue, columnSet);
			}

			// In categorized mode, root category nodes sort by key and their children sort by name
			// text, both ascending.
			if( categorized )
				columnName.SortComparer = new CategoricalSortComparer();
			columnName.SortType = SortType.Ascending;

			if( categorized )
			{
				// Only the root category nodes are expanded; nested sub-object nodes stay
				// collapsed.
				for(int i=0;i<ultraTree1.Nodes.Count;i++)
					ultraTree1.Nodes[i].Expanded = true;
			}
			Cursor.Current = Cursors.Default;
		}

		private void AddCategoryNode(string categoryName, UltraTreeColumnSet columnSet)
		{
			UltraTreeNodeColumn columnName = columnSet.Columns["Name"];
			UltraTreeNodeColumn columnValue = columnSet.Columns["Value"];
			// The category name is also the node key, which GetNodeByKey and Nodes.Exists in
			// PopulateTree look up.
			UltraTreeNode categoryNode = ultraTree1.Nodes.Add(categoryName);
			categoryNode.SetCellValue(columnName, categoryName);
			UltraTreeNodeCell cellName = categoryNode.Cells[columnName];
			UltraTreeNodeCell cellValue = categoryNode.Cells[columnValue];
			cellName.Appearance.BackColor = SystemColors.ControlDark;
			cellName.Appearance.ForeColor = SystemColors.ControlDarkDark;
			cellName.Appearance.FontData.Bold = DefaultableBoolean.True;
			cellName.Appearance.BorderColor = Color.Transparent;
			cellValue.Appearance.BackColor = SystemColors.ControlDark;
			cellValue.Appearance.BorderColor = Color.Transparent;
		}

		private void AddSubObjects(UltraTreeNode node, object subObject, UltraTreeColumnSet columnSet)
		{
			// UltraTree objects are reachable through properties of the tree itself;
			// skipping them avoids infinite recursion.
			if(node == null || subObject == null || subObject is UltraTree)
				return;

			UltraTreeNodeColumn columnName = columnSet.Columns["Name"];
			UltraTreeNodeColumn columnValue = columnSet.Columns["Value"];
			UltraTreeNodeColumn columnDescription = columnSet.Columns["Description"];

			Type type = subObject.GetType();
			
			// Not a class, obviously basic, so no subobjects
			// Or a string, which returns true for type.IsClass
			if(!type.IsClass || type == typeof(string))
				return;

			ReflectionSupport reflectionSupport = new ReflectionSupport(subObject);

			for(int i=0;i<reflectionSupport.PropertyNames.Length;i++)
			{
				string propertyName = reflectionSupport.PropertyNames[i];
				object propertyValue = reflectionSupport.GetPropertyValue(propertyName);
				string description = reflectionSupport.GetPropertyDescription(propertyName);
            
				// Skips a value that already appears on this node or one of its ancestors. For
				// example, if A holds B and B.Owner returns A, the Owner node is not added, so the
				// recursion cannot loop forever.
				if(!VerifySubObject(node, columnValue, propertyValue))
					continue;

				UltraTreeNode subObjectNode = node.Nodes.Add(null, propertyName);
				subObjectNode.SetCellValue(columnName, propertyName);
				subObjectNode.SetCellValue(columnValue, propertyValue);
				subObjectNode.SetCellValue(columnDescription, description);
				AddSubObjects(subObjectNode, propertyValue, columnSet);
			}
		}

		// Simple ad-hoc recursion verification
		private bool VerifySubObject(UltraTreeNode node, UltraTreeNodeColumn valueColumn, object propertyValue)
		{
			// The walk starts at the node itself and climbs through Parent until it reaches the
			// root, whose Parent is null.
			for(UltraTreeNode tempNode = node;tempNode != null;tempNode = tempNode.Parent)
			{
				object val = tempNode.GetCellValue(valueColumn);
				// Using == on object compares references, so boxed value types are never equal
				// here; only a repeated reference-type instance stops the expansion.
				if(val != null && val == propertyValue)
					return false;
			}
		
			return true;
		}

		#region UltraTree Events
		private void ultraTree1_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			if (e.NewSelections.Count == 1)
			{
				UltraTreeNode nodeSelected = e.NewSelections[0];

				// Category nodes have keys and leave the labels unchanged. Property and sub-object
				// nodes have empty keys, and their Text is the property name passed to Nodes.Add.
				if(nodeSelected.Key == null || nodeSelected.Key.Length == 0)
				{
					UltraTreeNodeColumn columnDescription = nodeSelected.DisplayColumnSetResolved.Columns["Description"];
					string description = nodeSelected.GetCellValue(columnDescription) as string; 
			
					lblPropertyName.Text = nodeSelected.Text;				
					lblDescription.Text = description;
				}
			}
		}
		#endregion

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			if( e.Tool.Key == "Categorized" || e.Tool.Key == "Alphabetic" )
			{
				// Clicking either button sets the mode from the button's key and then rebuilds the
				// whole tree.
				categorized = e.Tool.Key == "Categorized";
				PopulateTree();
			}
		}

		private void ultraTree1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// Pressing Enter starts editing the active cell. BeforeCellEnterEditMode cancels
				// the edit when that cell is in the Name column.
				ultraTree1.PerformAction(UltraTreeAction.EnterEditMode, false, false);
			}
		}

		private void ultraTree1_BeforeCellEnterEditMode(object sender, Infragistics.Win.UltraWinTree.BeforeCellEnterEditModeEventArgs e)
		{
			// Column 0 is Name, the first column added in PopulateTree, so property names cannot
			// be edited.
			if(e.Cell.Column.Index == 0)
				e.Cancel = true;
		}

		private void ultraTree1_AfterCellEnterEditMode(object sender, Infragistics.Win.UltraWinTree.AfterCellEnterEditModeEventArgs e)
		{

		}

		private void ultraTree1_BeforeCellActivate(object sender, Infragistics.Win.UltraWinTree.BeforeCellActivateEventArgs e)
		{

		}

		private void ultraTree1_AfterCellActivate(object sender, System.EventArgs e)
		{
			// Activating any cell toggles the expanded state of the active node.
			ultraTree1.PerformAction(UltraTreeAction.ExpandOrCollapse, false, false);
		}
		 

		private void ultraTree1_AfterCellEnterEditMode_1(object sender, Infragistics.Win.UltraWinTree.AfterCellEnterEditModeEventArgs e)
		{
			
		}
	}
	/// <summary>
	/// Sort comparer for the Name column in categorized mode. It is called with UltraTreeNodeCell
	/// objects and puts cells whose value is not a string ahead of those with one.
	/// </summary>
	class CategoricalSortComparer : IComparer
	{
		internal CategoricalSortComparer()
		{
		}
		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			UltraTreeNodeCell cellX = x as UltraTreeNodeCell;
			UltraTreeNodeCell cellY = y as UltraTreeNodeCell;

			string xString = cellX != null ? cellX.Value as string : null;
			string yString = cellY != null ? cellY.Value as string : null;

			if( xString == null && yString == null )
				return 0;
			else if( xString == null )
				return -1;
			else if( yString == null )
				return 1;

			UltraTreeNode x_node = cellX.Node;
			UltraTreeNode y_node = cellY.Node;

			// Only x's level is checked, so both nodes are treated as siblings at that level.
			// Child nodes compare by name text, and root category nodes compare by their key.
			if( x_node.Level >= 1 )
			{
				return xString.CompareTo( yString );
			}
			else
			{
				xString = x_node.Key; 
				yString = y_node.Key;
				return xString.CompareTo(yString );
			}
		}

		#endregion
	}
}
