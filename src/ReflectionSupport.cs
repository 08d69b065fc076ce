/*
 * Reads the properties of one object through reflection, for display in a property-grid sample.
 * The constructor stores the object, and every other member queries its runtime type. A null
 * object makes GetPropertyValue and PropertyNames throw, while the description and category
 * lookups catch the failure and return an empty string. PropertyNames is built once and cached,
 * while values, descriptions and categories are looked up by name on each call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace Infragistics.Win.UltraWinTree.Samples
{
	/// <summary>
	/// The ReflectionSupport class implements reflection support for the UltraPropertyGrid3 sample app.
	/// </summary>
	public class ReflectionSupport
	{
		private object _selectedObject = null;
		/// <summary>
		/// Cache for PropertyNames, filled on the first read and never rebuilt, since the selected
		/// object cannot change after construction.
		/// </summary>
		private string[] _propertyNames = null;

		public ReflectionSupport( object selectedObject )
		{
			_selectedObject = selectedObject;
		}

		public object GetPropertyValue( string propertyName )
		{
            Type type = _selectedObject.GetType();						
			PropertyInfo propInfo = null;
			try
			{
				// GetProperty throws on a null name or when several properties share the name, as
				// with overloaded indexers, and either case returns null.
				propInfo = type.GetProperty( propertyName );
			}
			catch 
			{
				return null;
			}
						
			if ( propInfo != null )
			{
				try
				{
					// Null index arguments suit only non-indexed properties, and getter exceptions
					// also give null, so null cannot tell a failure from a property whose value is
					// null.
					return propInfo.GetValue( _selectedObject, null );
				}
				catch
				{
					return null;
				}					
			}
			else
				return null;			
		}

		public string GetPropertyDescription( string propertyName )
		{
			try
			{
				Type type = _selectedObject.GetType();						
				PropertyInfo propInfo = type.GetProperty( propertyName );
			
				if ( propInfo != null )
				{										
					// Only attributes declared on this property are read, not inherited ones, and
					// the first DescriptionAttribute found wins.
					object [] attributesArray = propInfo.GetCustomAttributes( false );
					if (attributesArray != null)
						for ( int i = 0; i < attributesArray.Length; ++i)					
							if ( attributesArray[i] is DescriptionAttribute )
							{
								DescriptionAttribute attribute = attributesArray[i] as DescriptionAttribute;								
								return attribute.Description;
							}
				}
			}
			catch
			{}

			return string.Empty;
		}	

		public string GetPropertyCategory( string propertyName )
		{
			try
			{
				Type type = _selectedObject.GetType();						
				PropertyInfo propInfo = type.GetProperty( propertyName );
			
				if ( propInfo != null )
				{										
					object [] attributesArray = propInfo.GetCustomAttributes( false );
					if (attributesArray != null)
						for ( int i = 0; i < attributesArray.Length; ++i)					
							if ( attributesArray[i] is CategoryAttribute )
							{
								CategoryAttribute attribute = attributesArray[i] as CategoryAttribute;								
								return attribute.Category;
							}
				}
			}
			catch
			{}

			return string.Empty;
		}	
		
		public object SelectedObject
		{
			get { return _selectedObject; }
		}

		public string[] PropertyNames
		{
			get
			{
				if ( _propertyNames == null )
				{
					Type type = _selectedObject.GetType();
					PropertyInfo[] propInfoArray = type.GetProperties( BindingFlags.Public | BindingFlags.Instance );	

					ArrayList propNamesArray = new ArrayList( propInfoArray.Length );
					for ( int i = 0; i < propInfoArray.Length; ++i )
					{
						bool propertyIsVisible = true;
						PropertyInfo propInfo = propInfoArray[i];

						object [] attributes = propInfo.GetCustomAttributes( false );
						if (attributes != null)
							for ( int j = 0; j < attributes.Length; ++j)
							{
								DesignerSerializationVisibilityAttribute attrib = 
									attributes[j] as DesignerSerializationVisibilityAttribute;

								// Only Hidden excludes a property, so Visible and Content
								// properties stay listed.
								if ( attrib != null && attrib.Visibility == DesignerSerializationVisibility.Hidden )
								{
									propertyIsVisible = false;
									break;
								}
							}

						if ( propertyIsVisible ) 
							propNamesArray.Add( propInfoArray[i].Name );
					}

					_propertyNames = propNamesArray.ToArray( typeof(string) ) as String [];
				}

				return _propertyNames;
			}
		}
	}
}
