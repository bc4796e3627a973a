using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Struct.PIM.Api.Models.Asset;
using Struct.PIM.Api.Models.Catalogue;

namespace Struct.PIM.Api.Stub
{
    public static partial class ApiServer
    {
        private static void MapAssets(WebApplication app, Store store)
        {
            app.MapPost("/assets/", async (HttpRequest request, string folderId) =>
            {
                var asset = new StoredAsset { Model = new AssetModel { Id = Guid.NewGuid().ToString("N"), FolderId = Folder(store, folderId) } };
                await Upload(asset, request);
                store.Assets.Add(asset.Model.Id, asset);
                return Json(asset.Model.Id);
            });
            app.MapGet("/assets/{id}", (string id) => Json(Found(store.Assets, id, "asset").Model));
            app.MapGet("/assets/ids", () => Json(store.Assets.Keys));
            app.MapPost("/assets/batch", async (HttpRequest request) => Json((await Body<List<string>>(request)).Select(id => Found(store.Assets, id, "asset").Model)));
            app.MapGet("/assets/folders/{folderId}/assets", (string folderId) => Json(store.Assets.Values.Select(a => a.Model).Where(a => a.FolderId == Folder(store, folderId))));
            app.MapPut("/assets/{id}", async (string id, HttpRequest request) => UpdateAsset(store, id, await Body<UpdateAssetModel>(request)));
            app.MapPut("/assets", async (HttpRequest request) =>
            {
                foreach (var update in await Body<Dictionary<string, UpdateAssetModel>>(request))
                    UpdateAsset(store, update.Key, update.Value);
            });
            app.MapPut("/assets/{id}/data", async (string id, HttpRequest request) => await Upload(Found(store.Assets, id, "asset"), request));
            app.MapDelete("/assets/{id}", (string id) => store.Assets.Remove(Found(store.Assets, id, "asset").Model.Id));
            app.MapDelete("/assets", async (HttpRequest request) =>
            {
                foreach (var id in await Body<List<string>>(request))
                    store.Assets.Remove(Found(store.Assets, id, "asset").Model.Id);
            });
            app.MapGet("/assets/{id}/references", (string id) => Json(new AssetReferencesModel { AssetId = Found(store.Assets, id, "asset").Model.Id, ReferencingVariants = ReferencingVariants(store, id) }));

            app.MapPost("/assets/folders", async (HttpRequest request) =>
            {
                var ids = new Dictionary<string, string>();
                foreach (var create in await Body<List<CreateFolderModel>>(request))
                {
                    var folder = new FolderModel { Id = Guid.NewGuid().ToString("N"), Name = create.Name, ParentId = Folder(store, create.ParentId) };
                    store.Folders.Add(folder.Id, folder);
                    ids[folder.Name] = folder.Id;
                }
                return Json(ids);
            });
            app.MapGet("/assets/folders/{id}", (string id) => Json(Found(store.Folders, id, "folder")));
            app.MapPost("/assets/folders/batch", async (HttpRequest request) => Json((await Body<List<string>>(request)).Select(id => Found(store.Folders, id, "folder"))));
            app.MapGet("/assets/folders/{parentId}/subfolders", (string parentId) => Json(store.Folders.Values.Where(f => f.ParentId == Folder(store, parentId))));
            app.MapPut("/assets/folders/{id}", async (string id, HttpRequest request) => UpdateFolder(store, id, await Body<UpdateFolderModel>(request)));
            app.MapPut("/assets/folders", async (HttpRequest request) =>
            {
                foreach (var update in await Body<Dictionary<string, UpdateFolderModel>>(request))
                    UpdateFolder(store, update.Key, update.Value);
            });
            app.MapDelete("/assets/folders/{id}", (string id) => store.Folders.Remove(Found(store.Folders, id, "folder").Id));
            app.MapDelete("/assets/folders", async (HttpRequest request) =>
            {
                foreach (var id in await Body<List<string>>(request))
                    store.Folders.Remove(Found(store.Folders, id, "folder").Id);
            });

            app.MapGet("/publications/{template}/{languageId:int}/{id:int}", (string template, int languageId, int id) => Publication(store, new PublicationInput { TemplateExternalRef = template, LanguageId = languageId, Ids = new List<int> { id } }, false, false));
            app.MapPost("/publications/multipage", async (HttpRequest request) => Publication(store, await Body<PublicationInput>(request), true, false));
            app.MapPost("/publications/dataonly", async (HttpRequest request) => Publication(store, await Body<PublicationInput>(request), false, true));

            app.MapGet("/catalogues/{uid:guid}/descendants", (Guid uid, int limit, int? afterId) =>
            {
                var categories = Found(store.Catalogues, uid, "catalogue").Categories.OrderBy(c => c.Id).ToList();
                var page = categories.Where(c => c.Id > (afterId ?? 0)).Take(limit).ToList();
                var lastId = page.Count > 0 ? page.Last().Id : afterId ?? 0;
                return Json(new CategoriesResultSet { Total = categories.Count, Remaining = categories.Count(c => c.Id > lastId), LastId = lastId, Categories = page });
            });
            app.MapGet("/catalogues/{uid:guid}/children", (Guid uid) => Json(Found(store.Catalogues, uid, "catalogue").Categories.Where(c => c.ParentId == null)));
        }

        /// <summary>
        /// The folder id as stored: null for the root ("root" or empty), else a folder that exists.
        /// </summary>
        private static string Folder(Store store, string id)
        {
            return string.IsNullOrEmpty(id) || id == "root" ? null : Found(store.Folders, id, "folder").Id;
        }

        private static async Task Upload(StoredAsset asset, HttpRequest request)
        {
            var file = (await request.ReadFormAsync()).Files.GetFile("file") ?? throw new StubException("No file was sent");
            using (var data = new MemoryStream())
            {
                await file.CopyToAsync(data);
                asset.Data = data.ToArray();
            }
            asset.Model.Name = file.FileName;
        }

        private static void UpdateAsset(Store store, string id, UpdateAssetModel update)
        {
            var asset = Found(store.Assets, id, "asset").Model;
            asset.Name = update.Name ?? asset.Name;
            asset.FolderId = update.FolderId == null ? asset.FolderId : Folder(store, update.FolderId);
        }

        private static void UpdateFolder(Store store, string id, UpdateFolderModel update)
        {
            var folder = Found(store.Folders, id, "folder");
            folder.Name = update.Name ?? folder.Name;
            folder.ParentId = update.ParentId == null ? folder.ParentId : Folder(store, update.ParentId);
        }

        private static IResult Publication(Store store, PublicationInput input, bool multipage, bool dataOnly)
        {
            var text = new StringBuilder($"Template: {input.TemplateExternalRef}\nLanguage: {input.LanguageId}\n");
            if (multipage)
                text.Append($"Inserts before: {string.Join(", ", input.InsertsBefore ?? new List<int>())}\n");

            foreach (var id in input.Ids)
            {
                var category = store.Catalogues.Values.SelectMany(c => c.Categories).FirstOrDefault(c => c.Id == id) ?? throw new StubException($"Unknown category {id}");
                var products = store.Products.Values.Where(p => p.CategoryIds.Contains(id)).Select(p => p.Id).ToList();
                text.Append($"Category {category.Id} {category.Name}: products {string.Join(", ", products)}\n");
                foreach (var variant in store.Variants.Values.Where(v => dataOnly && products.Contains(v.Model.ProductId)))
                    text.Append($"  Product {variant.Model.ProductId} variant {variant.Model.Id}: {JsonConvert.SerializeObject(variant.Values)}\n");
            }

            if (multipage)
                text.Append($"Inserts after: {string.Join(", ", input.InsertsAfter ?? new List<int>())}\n");
            return Results.Text(text.ToString());
        }

        private class PublicationInput
        {
            public List<int> Ids { get; set; }
            public int LanguageId { get; set; }
            public string TemplateExternalRef { get; set; }
            public List<int> InsertsBefore { get; set; }
            public List<int> InsertsAfter { get; set; }
        }
    }
}
