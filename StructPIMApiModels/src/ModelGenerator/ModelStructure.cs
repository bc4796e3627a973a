/*
 * Describes a tree of generated models: lists of product, variant and category model setups, each
 * an alias with its attribute models, plus flat lists of global list and category attribute
 * models. AttributeModel has its own Properties list, so one attribute can hold child attribute
 * models to any depth.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Struct.PIM.Api.Models.ModelGenerator
{
	public class ModelStructure
	{
		public List<ProductModelSetup> ProductModels { get; set; }
		public List<VariantModelSetup> VariantModels { get; set; }
		public List<CategoryModelSetup> CategoryModels { get; set; }
		public List<AttributeModel> GlobalListModels { get; set; }
		public List<AttributeModel> CategoryAttributeModels { get; set; }

		/// <summary>
		/// The three setup classes have the same shape and differ only in the kind of entity they
		/// describe.
		/// </summary>
		public class ProductModelSetup
		{
			public string Alias { get; set; }
			public List<AttributeModel> Properties { get; set; }
		}

		public class VariantModelSetup
		{
			public string Alias { get; set; }
			public List<AttributeModel> Properties { get; set; }
		}

		public class CategoryModelSetup
		{
			public string Alias { get; set; }
			public List<AttributeModel> Properties { get; set; }
		}

		/// <summary>
		/// In the debugger each attribute is shown by its alias and data type instead of its class
		/// name.
		/// </summary>
		[DebuggerDisplay("Alias = {Alias}, DataType = {DataType}")]
		public class AttributeModel
		{
			public string Alias { get; set; }
		    public string DataType { get; set; }
			public bool Localized { get; set; }
			public bool IsMultiValue { get; set; }
			public bool DimensionSpecific { get; set; }
			/// <summary>
			/// This reference is a string, not a Guid like the attribute references elsewhere in
			/// these models.
			/// </summary>
			public string ReferencedAttribute { get; set; }
			public List<AttributeModel> Properties { get; set; }
			public string Name { get; set; }
			public string Description { get; set; }

		}
	}
}
