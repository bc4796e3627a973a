/*
 * Names a folder, by Uid, that global lists can point to through FolderUid.
 */
using System;

namespace Struct.PIM.Api.Models.GlobalList
{
    public class GlobalListFolder
    {
        public Guid Uid { get; set; }
        public string Name { get; set; }
    }
}
