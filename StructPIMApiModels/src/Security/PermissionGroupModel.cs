/*
 * Names a permission group by its Uid.
 */
using System;

namespace Struct.PIM.Api.Models.Security
{
    public class PermissionGroupModel
    {
        public Guid Uid { get; set; }
        public string Name { get; set; }
    }
}
