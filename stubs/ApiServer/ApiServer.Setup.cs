using System.ComponentModel;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Struct.PIM.Api.Models.Attribute;
using Struct.PIM.Api.Models.ProductStructure;
using Struct.PIM.Api.Models.Security;
using Struct.PIM.Api.Models.Shared;

namespace Struct.PIM.Api.Stub
{
    public static partial class ApiServer
    {
        private static void MapSetup(WebApplication app, Store store)
        {
            MapStore(app, "/attributes", store.Attributes, a => a.Uid, false, attribute =>
            {
                if (store.Attributes.Values.Any(a => a.Alias == attribute.Alias))
                    throw new StubException($"Alias {attribute.Alias} is already taken");
                return attribute;
            });
            app.MapPost("/attributes/batch", async (HttpRequest request) => Json((await Body<List<Guid>>(request)).Select(uid => Found(store.Attributes, uid, "attribute"))));
            app.MapGet("/attributes/{uid:guid}/references", (Guid uid) => Json(AttributeReferences(store, uid)));
            app.MapPost("/attributes/batch/references", async (HttpRequest request) => Json((await Body<List<Guid>>(request)).Select(uid => AttributeReferences(store, uid))));

            MapStore(app, "/attributescopes", store.Scopes, s => s.Uid, false);
            MapStore(app, "/attributegroups", store.Groups, g => g.Id, false, group =>
            {
                group.Id = ++store.LastId;
                return group.Id;
            });
            MapStore(app, "/productstructures", store.Structures, p => p.Uid, true);

            MapStore(app, "/security/permissiongroups", store.PermissionGroups, g => g.Uid, true);
            Func<PermissionModel, object> inGroup = permission =>
            {
                Found(store.PermissionGroups, permission.PermissionGroupUid, "permission group");
                return permission;
            };
            MapStore(app, "/security/permissions", store.Permissions, p => p.Uid, true, inGroup, inGroup);
        }

        /// <summary>
        /// Create (POST, answering what create returns), update by the body's key (PUT), delete by
        /// key (in the path, or as ?uid= / ?id=), list and one by key.
        /// </summary>
        private static void MapStore<TKey, T>(WebApplication app, string path, Dictionary<TKey, T> items, Func<T, TKey> key, bool deleteInPath, Func<T, object> create = null, Func<T, object> check = null)
        {
            var what = path.Substring(path.LastIndexOf('/') + 1).TrimEnd('s');
            TKey Parse(string text) => (TKey)TypeDescriptor.GetConverter(typeof(TKey)).ConvertFromInvariantString(text);

            app.MapPost(path, async (HttpRequest request) =>
            {
                var item = await Body<T>(request);
                var answer = create == null ? item : create(item);
                if (items.ContainsKey(key(item)))
                    throw new StubException($"The {what} {key(item)} already exists");
                items.Add(key(item), item);
                return Json(answer);
            });
            app.MapPut(path, async (HttpRequest request) =>
            {
                var item = await Body<T>(request);
                Found(items, key(item), what);
                check?.Invoke(item);
                items[key(item)] = item;
            });

            void Delete(string text)
            {
                Found(items, Parse(text), what);
                items.Remove(Parse(text));
            }

            if (deleteInPath)
                app.MapDelete(path + "/{key}", (string key) => Delete(key));
            else
                app.MapDelete(path, (HttpRequest request) => Delete(request.Query[typeof(TKey) == typeof(int) ? "id" : "uid"]));
            app.MapGet(path, () => Json(items.Values));
            app.MapGet(path + "/{key}", (string key) => Json(Found(items, Parse(key), what)));
        }

        private static AttributeReferences AttributeReferences(Store store, Guid uid)
        {
            var alias = Found(store.Attributes, uid, "attribute").Alias;
            return new AttributeReferences
            {
                AttributeUid = uid,
                ReferencingVariants = store.Variants.Values.Where(v => v.Values.ContainsKey(alias)).Select(v => new EntityReferenceDetail { EntityId = v.Model.Id, AttributeUid = uid }).ToList()
            };
        }
    }
}
