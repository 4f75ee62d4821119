/*
 * Builds the plug-in's settings window from the public fields of StructuresData: each field's
 * StructuresField name labels a text box and binds it through structuresExtender; OK applies and
 * closes, Apply only applies, Cancel only closes.
 */
namespace LanleVo
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;
	using Tekla.Structures.Dialog;
	using Tekla.Structures.Plugins;

	/// <summary>
	/// The plug-in's dialog: a labelled box for each attribute of StructuresData, bound by its name.
	/// </summary>
	public class LanleVoForm : PluginFormBase
	{
		public LanleVoForm()
		{
			Text = "LanleVo";
			Width = 420;
			Height = 600;
			TableLayoutPanel attributes = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 2 };
			foreach( FieldInfo field in typeof( StructuresData ).GetFields() )
			{
				// Every field needs a StructuresField attribute: without one, GetCustomAttribute
				// gives null and reading AttributeName throws.
				string name = ( (StructuresFieldAttribute)Attribute.GetCustomAttribute( field, typeof( StructuresFieldAttribute ) ) ).AttributeName;
				TextBox box = new TextBox { Name = name, Width = 200 };
				structuresExtender.SetAttributeName( box, name );
				attributes.Controls.Add( new Label { Text = name, AutoSize = true } );
				attributes.Controls.Add( box );
			}
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
			AddButton( buttons, "OK", delegate { Apply(); Close(); } );
			AddButton( buttons, "Apply", delegate { Apply(); } );
			AddButton( buttons, "Cancel", delegate { Close(); } );
			// The Fill grid goes in first so that the Bottom button strip, added later, is docked
			// first and the grid takes only the space above it.
			Controls.Add( attributes );
			Controls.Add( buttons );
		}

		private static void AddButton( FlowLayoutPanel buttons, string text, EventHandler click )
		{
			Button button = new Button { Name = text, Text = text };
			button.Click += click;
			buttons.Controls.Add( button );
		}
	}
}
