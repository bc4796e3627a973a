/*
 * Describes a global list: its int and Guid identity, the attribute that defines its values, view
 * and manage permission flags with optional permission Guids, an optional folder and a sorting
 * flag.
 */
using System;

namespace Struct.PIM.Api.Models.GlobalList
{
    public class GlobalList
    {       
		public int Id { get; set; }
		public Guid Uid { get; set; }
		public Attribute.Attribute Attribute { get; set; }
		public bool ViewRequiresPermission { get; set; }
		public Guid? ViewPermission { get; set; }
		public bool ManageRequiresPermission { get; set; }
		public Guid? ManagePermission { get; set; }
		public Guid? FolderUid { get; set; }
		public bool RequiresSorting { get; set; }
	}
}
