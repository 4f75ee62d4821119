// Stand-in for Tekla Structures' Tekla.Structures.Dialog: the host's side of a plug-in dialog. The host's
// current attribute values are what the bound controls show on load and what Apply stores.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tekla.Structures.Dialog
{
	public class PluginFormBase : Form
	{
		/// <summary>The host's current values by attribute name; a value that is not there is not set.</summary>
		public static readonly Dictionary<string, string> CurrentValues = new Dictionary<string, string>();

		protected readonly StructuresExtender structuresExtender = new StructuresExtender();

		protected override void OnLoad(EventArgs e)
		{
			foreach (KeyValuePair<Control, string> binding in structuresExtender.Bindings)
			{
				string value;
				binding.Key.Text = CurrentValues.TryGetValue(binding.Value, out value) ? value : "";
			}
			base.OnLoad(e);
		}

		protected void Apply()
		{
			foreach (KeyValuePair<Control, string> binding in structuresExtender.Bindings)
			{
				if (binding.Key.Text.Length == 0)
					CurrentValues.Remove(binding.Value);
				else
					CurrentValues[binding.Value] = binding.Key.Text;
			}
		}
	}

	public class StructuresExtender
	{
		internal readonly Dictionary<Control, string> Bindings = new Dictionary<Control, string>();

		public void SetAttributeName(Control control, string attributeName)
		{
			Bindings[control] = attributeName;
		}
	}
}
