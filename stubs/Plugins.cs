// Stand-in for Tekla Structures' Tekla.Structures.Plugins: the plug-in base class and the attributes that
// the host reads. IsDefaultValue is true for the host's "not set" values.
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Plugins
{
	public abstract class PluginBase
	{
		public enum InputObjectDependency { DEPENDENT }

		public class InputDefinition
		{
			readonly object input;

			public InputDefinition(Identifier identifier)
			{
				input = identifier;
			}

			public InputDefinition(Point point)
			{
				input = point;
			}

			public object GetInput()
			{
				return input;
			}
		}

		public abstract List<InputDefinition> DefineInput();
		public abstract bool Run(List<InputDefinition> input);

		public bool IsDefaultValue(int value)
		{
			return value == int.MinValue;
		}

		public bool IsDefaultValue(double value)
		{
			return value == int.MinValue;
		}

		public bool IsDefaultValue(string value)
		{
			return string.IsNullOrEmpty(value);
		}
	}

	public class PluginAttribute : Attribute
	{
		public PluginAttribute(string name) { }
	}

	public class PluginUserInterfaceAttribute : Attribute
	{
		public PluginUserInterfaceAttribute(string description)
		{
			Description = description;
		}

		/// <summary>The full name of the plug-in's dialog class.</summary>
		public string Description { get; private set; }
	}

	public class InputObjectDependencyAttribute : Attribute
	{
		public InputObjectDependencyAttribute(PluginBase.InputObjectDependency type) { }
	}

	public class StructuresFieldAttribute : Attribute
	{
		public StructuresFieldAttribute(string attributeName)
		{
			AttributeName = attributeName;
		}

		public string AttributeName { get; private set; }
	}
}
