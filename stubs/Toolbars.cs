// Stand-in for the third-party control library: the toolbars manager, its dock areas and its
// state buttons, with only the members that src/ calls, written from those callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Values match the DockStyle of the same name.
	/// </summary>
	public enum DockedPosition { Top = 1, Bottom, Left, Right }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		internal ToolClickEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class OptionSet
	{
		internal readonly string key;

		public OptionSet(string key) { this.key = key; }

		/// <summary>
		/// False keeps a checked tool checked when it is clicked again.
		/// </summary>
		public bool AllowAllUp { get; set; } = true;
	}

	public class AppearancesSmall
	{
		public Appearance Appearance { get; set; } = new Appearance();
	}

	public class SharedProps
	{
		public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
		public string Caption { get; set; }
		public string ToolTipText { get; set; }
	}

	public abstract class ToolBase
	{
		protected ToolBase(string key) { Key = key; }
		public string Key { get; }
		public SharedProps SharedPropsInternal { get; } = new SharedProps();
	}

	public class StateButtonTool : ToolBase
	{
		public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }
		public bool Checked { get; set; }
		public string OptionSetKey { get; set; }
	}

	public class UltraToolbar
	{
		public UltraToolbar(string key) { }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public List<ToolBase> NonInheritedTools { get; } = new List<ToolBase>();
		public string Text { get; set; }
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
	}

	/// <summary>
	/// Keeps the toolbars and tools; its dock areas show them once initialization ends.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		internal readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();

		public UltraToolbarsManager(IContainer container) { container.Add(this); }

		public event ToolClickEventHandler ToolClick;

		public int DesignerFlags { get; set; }
		public Control DockWithinContainer { get; set; }
		public Size ImageSizeSmall { get; set; } = new Size(16, 16);
		public Color ImageTransparentColor { get; set; }
		public List<OptionSet> OptionSets { get; } = new List<OptionSet>();
		public int ShowFullMenusDelay { get; set; }
		public List<UltraToolbar> Toolbars { get; } = new List<UltraToolbar>();
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public List<ToolBase> Tools { get; } = new List<ToolBase>();

		public void BeginInit() { }

		public void EndInit()
		{
			foreach (UltraToolbarsDockArea dockArea in dockAreas)
				dockArea.ShowToolbars();
		}

		/// <summary>
		/// A state button is checked and the others of its option set unchecked, then ToolClick
		/// is raised.
		/// </summary>
		internal void ClickTool(ToolBase tool)
		{
			if (tool is StateButtonTool button)
			{
				OptionSet optionSet = OptionSets.Find(set => set.key == button.OptionSetKey);
				if (!button.Checked || optionSet == null || optionSet.AllowAllUp)
					button.Checked = !button.Checked;
				if (button.Checked && optionSet != null)
					foreach (StateButtonTool other in Tools.OfType<StateButtonTool>())
						if (other != button && other.OptionSetKey == button.OptionSetKey)
							other.Checked = false;
			}
			foreach (UltraToolbarsDockArea dockArea in dockAreas)
				dockArea.ShowChecked();
			ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
		}
	}

	/// <summary>
	/// Docks on the side that DockedPosition names; the top one shows the manager's toolbars as
	/// buttons.
	/// </summary>
	public class UltraToolbarsDockArea : Control
	{
		private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
		private DockedPosition dockedPosition;
		private UltraToolbarsManager toolbarsManager;

		public UltraToolbarsDockArea() { Controls.Add(strip); }

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set
			{
				dockedPosition = value;
				Dock = (DockStyle)value;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return toolbarsManager; }
			set
			{
				toolbarsManager = value;
				value.dockAreas.Add(this);
			}
		}

		internal void ShowToolbars()
		{
			strip.Items.Clear();
			if (DockedPosition != DockedPosition.Top)
				return;
			strip.ImageScalingSize = toolbarsManager.ImageSizeSmall;
			foreach (UltraToolbar toolbar in toolbarsManager.Toolbars)
				foreach (ToolBase instance in toolbar.NonInheritedTools)
				{
					ToolBase tool = toolbarsManager.Tools.Find(root => root.Key == instance.Key);
					SharedProps props = tool.SharedPropsInternal;
					ToolStripButton button = new ToolStripButton(props.Caption, props.AppearancesSmall.Appearance.Image as Image);
					button.ToolTipText = props.ToolTipText;
					button.ImageTransparentColor = toolbarsManager.ImageTransparentColor;
					button.Tag = tool;
					button.Click += (sender, e) => toolbarsManager.ClickTool(tool);
					strip.Items.Add(button);
				}
			ShowChecked();
		}

		internal void ShowChecked()
		{
			foreach (ToolStripButton button in strip.Items)
				button.Checked = (button.Tag as StateButtonTool)?.Checked == true;
		}
	}
}
