namespace Struct.PIM.Api.Client.Endpoints {
    using Struct.PIM.Api.Models.Security;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Methods to get and update permissions and groups of permissions.
    /// </summary>
    public class SecurityEndpoint {
        /// <summary>
        /// Shared request handler supplying base URL, API key, client version and timeout to every
        /// call in this endpoint.
        /// </summary>
        private RequestHandler RequestHandler;

        internal SecurityEndpoint(RequestHandler requestHandler) {
            this.RequestHandler = requestHandler;
        }

        /// <summary>
        /// Get a list of all permissions.
        /// </summary>
        public List<PermissionModel> GetPermissions() {
            return this.RequestHandler.GET<List<PermissionModel>>("/security/permissions");
        }

        /// <summary>
        /// Get the permission with the provided UID.
        /// </summary>
        /// <param name="uid">The uid of the permission.</param>
        public PermissionModel GetPermission(Guid uid) {
            // The uid goes into the path in its default hyphenated Guid form.
            return this.RequestHandler.GET<PermissionModel>(string.Format("/security/permissions/{0}", uid));
        }

        /// <summary>
        /// Create a new permission.
        /// </summary>
        /// <param name="permission">The permission being created.</param>
        public void CreatePermission(PermissionModel permission) {
            // Uses the typed POST, which deserializes the response into a PermissionModel, but the
            // result is discarded and nothing is returned.
            this.RequestHandler.POST<PermissionModel>("/security/permissions", permission);
        }

        /// <summary>
        /// Updates a permission.
        /// </summary>
        /// <param name="permission">The permission being updated.</param>
        public void UpdatePermission(PermissionModel permission) {
            // The permission to update is identified by the body, so the model must carry its uid.
            this.RequestHandler.PUT("/security/permissions", permission);
        }

        /// <summary>
        /// Deletes a permission.
        /// </summary>
        /// <param name="uid">The uid of the permission being deleted.</param>
        public void DeletePermission(Guid uid) {
            // Deletes by uid with no body; failures surface as exceptions from the handler.
            this.RequestHandler.DELETE(string.Format("/security/permissions/{0}", uid));
        }

        /// <summary>
        /// Gets all groups of permissions.
        /// </summary>
        public List<PermissionGroupModel> GetPermissionGroups() {
            return this.RequestHandler.GET<List<PermissionGroupModel>>("/security/permissiongroups");
        }

        /// <summary>
        /// Get the permission group with the specified UID.
        /// </summary>
        /// <param name="uid">The uid of the permission group.</param>
        public PermissionGroupModel GetPermissionGroup(Guid uid) {
            return this.RequestHandler.GET<PermissionGroupModel>(string.Format("/security/permissiongroups/{0}", uid));
        }

        /// <summary>
        /// Create a new permission group.
        /// </summary>
        /// <param name="permission">The permission group being created.</param>
        public void CreatePermissionGroup(PermissionGroupModel permission) {
            // As with CreatePermission, the deserialized response is discarded.
            this.RequestHandler.POST<PermissionGroupModel>("/security/permissiongroups", permission);
        }

        /// <summary>
        /// Update an existing permission group.
        /// </summary>
        /// <param name="permission">The permission group being updated.</param>
        public void UpdatePermissionGroup(PermissionGroupModel permission) {
            // The group to update is identified by the body, not the URL.
            this.RequestHandler.PUT("/security/permissiongroups", permission);
        }

        /// <summary>
        /// Delete a permission group.
        /// </summary>
        /// <param name="uid">The uid of the permission group.</param>
        public void DeletePermissionGroup(Guid uid) {
            // Deletes the group by uid with an empty request body.
            this.RequestHandler.DELETE(string.Format("/security/permissiongroups/{0}", uid));
        }
    }
}
