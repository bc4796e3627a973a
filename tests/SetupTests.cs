/*
 * Exercises the attribute, scope, group, product structure and permission calls of the client
 * against the in-process service from StandIn, with one service shared by all tests of this class.
 * Refusals show up in the client as InvalidOperationException. The Empty checks after deletes hold
 * only because no other test in this class creates scopes, groups, structures, permissions or
 * permission groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Struct.PIM.Api.Client;
using Struct.PIM.Api.Models.Attribute;
using Struct.PIM.Api.Models.DataConfiguration;
using Struct.PIM.Api.Models.ProductStructure;
using Struct.PIM.Api.Models.Security;
using Struct.PIM.Api.Models.Variant;
using Xunit;
using Attribute = Struct.PIM.Api.Models.Attribute.Attribute;

namespace Struct.PIM.Api.Tests
{
    public class SetupTests : IClassFixture<StandIn>
    {
        private readonly StructPIMApiClient client;

        public SetupTests(StandIn standIn)
        {
            client = standIn.Client;
        }

        [Fact]
        public void AttributesAreCreatedReadUpdatedAndDeleted()
        {
            var attribute = new Attribute { Uid = Guid.NewGuid(), Alias = "Width" };
            client.Attributes.CreateAttribute(attribute);
            // A second attribute with an existing alias is refused even with a new Uid, so aliases
            // stay unique.
            Assert.Throws<InvalidOperationException>(() => client.Attributes.CreateAttribute(new Attribute { Uid = Guid.NewGuid(), Alias = "Width" }));

            attribute.Alias = "Breadth";
            // Updating with the same Uid is expected to rename the stored attribute.
            client.Attributes.UpdateAttribute(attribute);
            Assert.Equal("Breadth", client.Attributes.GetAttribute(attribute.Uid).Alias);
            Assert.Equal("Breadth", client.Attributes.GetAttributes(new[] { attribute.Uid }).Single().Alias);

            client.Attributes.DeleteAttribute(attribute.Uid);
            // After deletion the attribute is missing from the list, and a direct read is refused.
            Assert.DoesNotContain(client.Attributes.GetAttributes(), a => a.Uid == attribute.Uid);
            Assert.Throws<InvalidOperationException>(() => client.Attributes.GetAttribute(attribute.Uid));
        }

        [Fact]
        public void AttributeReferencesNameVariantsHoldingTheAlias()
        {
            var attribute = new Attribute { Uid = Guid.NewGuid(), Alias = "Grip" };
            client.Attributes.CreateAttribute(attribute);
            var id = client.Variants.CreateVariant(new CreateVariantModel { ProductId = 1, Values = new Dictionary<string, object> { { "Grip", "rubber" } } });
            // This variant holds no value under Grip, so only the first one is expected among the
            // references.
            client.Variants.CreateVariant(new CreateVariantModel { ProductId = 1, Values = new Dictionary<string, object> { { "Other", "x" } } });

            Assert.Equal(id, client.Attributes.GetAttributeReferences(attribute.Uid).ReferencingVariants.Single().EntityId);
            // The list form returns one reference model per requested uid, carrying that uid.
            Assert.Equal(attribute.Uid, client.Attributes.GetAttributeReferences(new List<Guid> { attribute.Uid }).Single().AttributeUid);
        }

        [Fact]
        public void ScopesAreKeptByUid()
        {
            var scope = new AttributeScope { Uid = Guid.NewGuid(), Alias = "Web" };
            client.Attributes.CreateAttributeScope(scope);
            scope.Alias = "Print";
            client.Attributes.UpdateAttributeScope(scope);
            Assert.Equal("Print", client.Attributes.GetAttributeScope(scope.Uid).Alias);

            client.Attributes.DeleteAttributeScope(scope.Uid);
            // Empty only because this is the sole scope created in this class's service.
            Assert.Empty(client.Attributes.GetAttributeScopes());
        }

        [Fact]
        public void GroupsGetTheirIdFromTheService()
        {
            // No id is sent; the service returns the id the group is stored under, and every later
            // call uses it.
            var id = client.Attributes.CreateAttributeGroup(new AttributeGroup { Alias = "Sizes" });
            client.Attributes.UpdateAttributeGroup(new AttributeGroup { Id = id, Alias = "Measures" });
            Assert.Equal("Measures", client.Attributes.GetAttributeGroup(id).Alias);

            client.Attributes.DeleteAttributeGroup(id);
            Assert.Empty(client.Attributes.GetAttributeGroups());
            // Deleting an id that is already gone is refused.
            Assert.Throws<InvalidOperationException>(() => client.Attributes.DeleteAttributeGroup(id));
        }

        [Fact]
        public void ProductStructuresComeBackWithTheirPropertySetups()
        {
            var setup = new IdSetup();
            var structure = new ProductStructure { Alias = "Tools", ProductConfiguration = new ProductConfiguration { Tabs = new List<TabSetup> { new TabSetup { Name = "Main", Properties = new List<PropertySetup> { setup } } } } };
            client.ProductStructures.CreateProductStructure(structure);
            structure.Label = "Hand tools";
            client.ProductStructures.UpdateProductStructure(structure);

            var read = client.ProductStructures.GetProductStructure(structure.Uid);
            Assert.Equal("Hand tools", read.Label);
            // The property setup is expected to come back as an IdSetup with the same Uid, so its
            // concrete type survives the round trip through JSON.
            Assert.Equal(setup.Uid, Assert.IsType<IdSetup>(read.ProductConfiguration.Tabs.Single().Properties.Single()).Uid);

            client.ProductStructures.DeleteProductStructure(structure.Uid);
            Assert.Empty(client.ProductStructures.GetProductStructures());
        }

        [Fact]
        public void PermissionsBelongToStoredGroups()
        {
            var group = new PermissionGroupModel { Uid = Guid.NewGuid(), Name = "Editors" };
            client.Security.CreatePermissionGroup(group);
            var permission = new PermissionModel { Uid = Guid.NewGuid(), PermissionGroupUid = group.Uid, Alias = "EditVariants" };
            client.Security.CreatePermission(permission);
            Assert.Equal(group.Uid, client.Security.GetPermission(permission.Uid).PermissionGroupUid);

            // Pointing the permission at a group that does not exist is refused on update, as it
            // is on create.
            permission.PermissionGroupUid = Guid.NewGuid();
            Assert.Throws<InvalidOperationException>(() => client.Security.UpdatePermission(permission));
            Assert.Throws<InvalidOperationException>(() => client.Security.CreatePermission(new PermissionModel { Uid = Guid.NewGuid(), PermissionGroupUid = Guid.NewGuid() }));

            // The permission goes first, then its group, leaving both lists empty.
            client.Security.DeletePermission(permission.Uid);
            client.Security.DeletePermissionGroup(group.Uid);
            Assert.Empty(client.Security.GetPermissions());
            Assert.Empty(client.Security.GetPermissionGroups());
        }
    }
}
