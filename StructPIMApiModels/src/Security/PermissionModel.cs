/*
 * Describes one permission: its Uid, the Uid of its permission group, an alias, a display name and
 * a description.
 */
using System;

namespace Struct.PIM.Api.Models.Security
{
    public class PermissionModel
    {
        public Guid Uid { get; set; }
        public Guid PermissionGroupUid { get; set; }
        public string Alias { get; set; }
        public string PermissionName { get; set; }
        public string Description { get; set; }
    }
}
