/*
 * Wraps the asset and asset-folder operations as thin calls on a shared RequestHandler, each
 * building a path under /assets and passing ids, models or file bytes straight through. The
 * file-path overloads of CreateAsset and UpdateAssetData read the whole file into memory and then
 * call their byte-array overloads, so the upload logic lives in one place. A null folder id is
 * mapped to "root" before listing, and CreateFolder reuses the batch CreateFolders call. The
 * instance holds no state beyond the handler it was built with.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Struct.PIM.Api.Models.Asset;

namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles content asset operations.
    /// </summary>
    public class AssetEndpoint
    {
        /// <summary>
        /// Set once by the internal constructor, from the client that owns this endpoint; that
        /// client hands the same instance to all its endpoints, so every call here uses its base
        /// URL, key and timeout.
        /// </summary>
        private RequestHandler RequestHandler;

        internal AssetEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }

        #region Asset

        public AssetModel GetAsset(string id)
        {
            return this.RequestHandler.GET<AssetModel>(string.Concat("/assets/", id));
        }

        public List<string> GetAssetIds()
        {
            return this.RequestHandler.GET<List<string>>("/assets/ids");
        }

        public List<AssetModel> GetAssets(List<string> ids)
        {
            return this.RequestHandler.POST<List<AssetModel>>("/assets/batch", ids);
        }

        public List<AssetModel> GetAssetsInFolder(string folderId)
        {
            // A null folder id lists the top level, so GetAssetsInFolder(null) requests
            // /assets/folders/root/assets; an empty string is not replaced and yields
            // /assets/folders//assets.
            if (folderId == null)
                folderId = "root";

            return this.RequestHandler.GET<List<AssetModel>>(string.Concat("/assets/folders/", folderId, "/assets"));
        }

        public string CreateAsset(string filePath, string folderId)
        {
            // Only the file name is sent as the upload name, so C:\img\a.png is uploaded as a.png;
            // ReadAllBytes loads the whole file and throws if it is missing or unreadable.
            var fileInfo = new FileInfo(filePath);
            var bytes = File.ReadAllBytes(filePath);
            return CreateAsset(bytes, fileInfo.Name, folderId);
        }

        public string CreateAsset(byte[] bytes, string filename, string folderId)
        {
            // The target folder travels as a query parameter, not in the path.
            var queryParams = new Dictionary<string, string> { { "folderId", folderId } };
            return this.RequestHandler.POSTFile<string>("/assets/", filename, bytes, queryParams);
        }

        public void UpdateAsset(string id, UpdateAssetModel model)
        {
            this.RequestHandler.PUT(string.Concat("/assets/", id), model);
        }

        public void UpdateAssets(Dictionary<string, UpdateAssetModel> model)
        {
            this.RequestHandler.PUT("/assets", model);
        }

        /// <summary>
        /// Update asset data
        /// </summary>
        /// <param name="filePath">Path to file</param>
        /// <param name="assetId">from endpoint GetAssetIds</param>
        public void UpdateAssetData(string filePath, string assetId)
        {
            var fileInfo = new FileInfo(filePath);
            var bytes = File.ReadAllBytes(filePath);
            UpdateAssetData(bytes, fileInfo.Name, assetId);
        }

        /// <summary>
        /// Update asset data
        /// </summary>
        /// <param name="assetId">from endpoint GetAssetIds</param>
        public void UpdateAssetData(byte[] bytes, string filename, string assetId)
        {
            // The asset id is sent twice, once in the path and once as a query parameter.
            var queryParams = new Dictionary<string, string> { { "assetId", assetId } };
            this.RequestHandler.PUTFile<object>("/assets/" + assetId + "/data", filename, bytes, queryParams);
        }

        public void DeleteAsset(string id)
        {
            this.RequestHandler.DELETE(string.Concat("/assets/", id));
        }

        public void DeleteAssets(List<string> ids)
        {
            // The ids are sent as the body of the DELETE request rather than in the path.
            this.RequestHandler.DELETE("/assets", ids);
        }

        #endregion Asset

        #region Folders

        public FolderModel GetFolder(string id)
        {
            return this.RequestHandler.GET<FolderModel>(string.Concat("/assets/folders/", id));
        }


        public List<FolderModel> GetFolders(List<string> ids)
        {
            return this.RequestHandler.POST<List<FolderModel>>("/assets/folders/batch", ids);
        }

        /// <summary>
        /// Get all folders within a given parentFolderId
        /// </summary>
        public List<FolderModel> GetFolderChildren(string parentFolderId)
        {
            // Same null-to-root rule as GetAssetsInFolder, giving /assets/folders/root/subfolders.
            if (parentFolderId == null)
                parentFolderId = "root";

            return this.RequestHandler.GET<List<FolderModel>>(string.Concat("/assets/folders/", parentFolderId, "/subfolders"));
        }

        public string CreateFolder(CreateFolderModel folder)
        {
            // Sends a one-item batch and returns the value of the first entry in the returned
            // dictionary; First throws InvalidOperationException if the response holds no entries.
            return CreateFolders(
                new List<CreateFolderModel>() { folder }
                ).First().Value;
        }

        public Dictionary<string, string> CreateFolders(List<CreateFolderModel> folders)
        {
            return this.RequestHandler.POST<Dictionary<string, string>>("/assets/folders", folders);
        }

        public void UpdateFolder(string id, UpdateFolderModel folder)
        {
            this.RequestHandler.PUT("/assets/folders/" + id, folder);
        }

        public void UpdateFolders(Dictionary<string, UpdateFolderModel> model)
        {
            this.RequestHandler.PUT("/assets/folders", model);
        }

        public void DeleteFolder(string id)
        {
            this.RequestHandler.DELETE(string.Concat("/assets/folders/", id));
        }

        public void DeleteFolders(List<string> ids)
        {
            this.RequestHandler.DELETE("/assets/folders", ids);
        }

        #endregion Folders

        #region References

        /// <summary>
        /// Get an AssetReferencesModel filled with all references to a given asset
        /// </summary>
        public AssetReferencesModel GetAssetReferences(string id)
        {
            return this.RequestHandler.GET<AssetReferencesModel>(string.Concat("/assets/", id, "/references"));
        }

        #endregion References
    }
}
