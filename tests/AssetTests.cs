/*
 * Drives the asset, folder and publication calls of the client against the in-process service from
 * StandIn and checks what comes back. All tests here share one service through the class fixture,
 * so state from earlier tests stays behind. Tests therefore create their own assets and folders,
 * and use Contains where the root or a product may also hold items from other tests. Publication
 * and catalogue expectations rest on the categories and products in seed.json.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Struct.PIM.Api.Client;
using Struct.PIM.Api.Models.Asset;
using Struct.PIM.Api.Models.Variant;
using Xunit;

namespace Struct.PIM.Api.Tests
{
    public class AssetTests : IClassFixture<StandIn>
    {
        private readonly StructPIMApiClient client;

        public AssetTests(StandIn standIn)
        {
            client = standIn.Client;
        }

        [Fact]
        public void AssetsAreUploadedUpdatedAndDeleted()
        {
            // The asset name comes from the file name, which is why GetAsset later reads back
            // manual.txt.
            var path = Path.Combine(Path.GetTempPath(), "manual.txt");
            File.WriteAllText(path, "manual");
            var folder = client.Assets.CreateFolder(new CreateFolderModel { Name = "Manuals" });
            var fromFile = client.Assets.CreateAsset(path, folder);
            // A null folder puts the asset at the root, so the next checks find it through
            // GetAssetsInFolder(null), among any root assets other tests left.
            var fromBytes = client.Assets.CreateAsset(Encoding.UTF8.GetBytes("logo"), "logo.png", null);

            Assert.Equal("manual.txt", client.Assets.GetAsset(fromFile).Name);
            Assert.Equal(new[] { fromFile }, client.Assets.GetAssetsInFolder(folder).Select(a => a.Id));
            Assert.Contains(fromBytes, client.Assets.GetAssetsInFolder(null).Select(a => a.Id));

            // After this move and the rename below, the folder holds both assets, and GetAssets is
            // expected to return them in the order of the requested ids: guide.txt, then logo.svg.
            client.Assets.UpdateAsset(fromBytes, new UpdateAssetModel { FolderId = folder });
            client.Assets.UpdateAssets(new Dictionary<string, UpdateAssetModel> { { fromFile, new UpdateAssetModel { Name = "guide.txt" } } });
            // Replacing the data also takes the new file name, so the asset is renamed to
            // logo.svg.
            client.Assets.UpdateAssetData(Encoding.UTF8.GetBytes("new logo"), "logo.svg", fromBytes);
            Assert.Equal(new[] { "guide.txt", "logo.svg" }, client.Assets.GetAssets(new List<string> { fromFile, fromBytes }).Select(a => a.Name));
            Assert.Equal(2, client.Assets.GetAssetsInFolder(folder).Count);

            client.Assets.DeleteAsset(fromFile);
            client.Assets.DeleteAssets(new List<string> { fromBytes });
            Assert.DoesNotContain(fromFile, client.Assets.GetAssetIds());
            Assert.DoesNotContain(fromBytes, client.Assets.GetAssetIds());
        }

        [Fact]
        public void FoldersNestUnderTheRoot()
        {
            // CreateFolders returns the new ids keyed by folder name, which the following lines
            // look up.
            var ids = client.Assets.CreateFolders(new List<CreateFolderModel> { new CreateFolderModel { Name = "Images" }, new CreateFolderModel { Name = "Texts" } });
            var child = client.Assets.CreateFolder(new CreateFolderModel { Name = "Icons", ParentId = ids["Images"] });

            Assert.Contains(ids["Texts"], client.Assets.GetFolderChildren(null).Select(f => f.Id));
            Assert.Equal(new[] { child }, client.Assets.GetFolderChildren(ids["Images"]).Select(f => f.Id));

            client.Assets.UpdateFolder(child, new UpdateFolderModel { Name = "Symbols" });
            // Moving Texts under Images gives Images two children, Symbols and Texts; deleting
            // both below leaves it empty.
            client.Assets.UpdateFolders(new Dictionary<string, UpdateFolderModel> { { ids["Texts"], new UpdateFolderModel { ParentId = ids["Images"] } } });
            Assert.Equal(new[] { "Symbols", "Texts" }, client.Assets.GetFolders(new List<string> { child, ids["Texts"] }).Select(f => f.Name));
            Assert.Equal(2, client.Assets.GetFolderChildren(ids["Images"]).Count);

            client.Assets.DeleteFolder(child);
            client.Assets.DeleteFolders(new List<string> { ids["Texts"] });
            Assert.Throws<InvalidOperationException>(() => client.Assets.GetFolder(child));
            Assert.Empty(client.Assets.GetFolderChildren(ids["Images"]));
        }

        [Fact]
        public void AssetReferencesNameVariantsHoldingTheId()
        {
            var asset = client.Assets.CreateAsset(new byte[] { 1 }, "photo.jpg", null);
            // The asset id is stored as an item of a list value, which is enough for the variant
            // to count as referencing the asset.
            var variant = client.Variants.CreateVariant(new CreateVariantModel { ProductId = 1, Values = new Dictionary<string, object> { { "Images", new List<string> { asset } } } });

            Assert.Equal(variant, client.Assets.GetAssetReferences(asset).ReferencingVariants.Single().EntityId);
        }

        [Fact]
        public void PublicationsAreReadAsText()
        {
            var variant = client.Variants.CreateVariant(new CreateVariantModel { ProductId = 1, Values = new Dictionary<string, object> { { "SKU", "pub-1" } } });
            string Read(Stream stream) => new StreamReader(stream).ReadToEnd();

            // Category 2 Hammers is expected to list product 1; the whole text is matched, so
            // every line must end in a newline.
            Assert.Equal("Template: flyer\nLanguage: 1\nCategory 2 Hammers: products 1\n", Read(client.Publications.GetProductCatalogueSinglePage(2, 1, "flyer")));
            // No inserts after are passed, so that line ends right after the colon and space.
            Assert.Equal("Template: book\nLanguage: 2\nInserts before: 7\nCategory 3 Saws: products 2\nCategory 4 Garden: products 2\nInserts after: \n",
                Read(client.Publications.GetProductCatalogueMultiPage(new List<int> { 3, 4 }, 2, "book", new List<int> { 7 })));
            // Contains is used because product 1 also has variants from other tests; each variant
            // is expected on its own indented line with its values as JSON.
            Assert.Contains($"  Product 1 variant {variant}: {{\"SKU\":\"pub-1\"}}\n", Read(client.Publications.GetProductCatalogueDataOnly(new List<int> { 2 }, 1, "data")));
        }

        [Fact]
        public void CataloguesArePagedAndHaveChildren()
        {
            // Pages two at a time: the first page gives categories 1 and 2 with two left, and
            // passing its LastId as the start gives 3 and 4 with none left.
            var first = client.Publications.GetCatalogueDescendants(StandIn.Catalogue, 2);
            var second = client.Publications.GetCatalogueDescendants(StandIn.Catalogue, 2, first.LastId);

            Assert.Equal(new[] { 1, 2 }, first.Categories.Select(c => c.Id));
            Assert.Equal(2, first.Remaining);
            Assert.Equal(new[] { 3, 4 }, second.Categories.Select(c => c.Id));
            Assert.Equal(0, second.Remaining);
            Assert.Equal(new[] { "Tools", "Garden" }, client.Publications.GetCatalogueChildren(StandIn.Catalogue).Select(c => c.Name));
        }

        [Fact]
        public void UnknownAssetOrFolderIsRefused()
        {
            Assert.Throws<InvalidOperationException>(() => client.Assets.GetAsset("missing"));
            // An unknown folder makes CreateAsset return null rather than throw, unlike the
            // unknown asset above.
            Assert.Null(client.Assets.CreateAsset(new byte[] { 1 }, "lost.txt", "missing"));
        }
    }
}
