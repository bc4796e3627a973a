/*
 * Maps attribute, attribute scope and attribute group operations onto calls through a shared
 * RequestHandler under /attributes, /attributescopes and /attributegroups. Attributes and scopes
 * are keyed by Guid, groups by int. Single reads put the key in the path, while deletes send it as
 * a query parameter with no body. Create and update send the whole model, and only group creation
 * reads a value back, an int from the response.
 */
using System;
using System.Collections.Generic;

using Struct.PIM.Api.Models.Attribute;

namespace Struct.PIM.Api.Client.Endpoints
{
    /// <summary>
    /// Handles attribute operations.
    /// </summary>
    public class AttributeEndpoint
    {
        private RequestHandler RequestHandler;

        internal AttributeEndpoint(RequestHandler requestHandler)
        {
            this.RequestHandler = requestHandler;
        }

        public void CreateAttribute(Models.Attribute.Attribute attribute)
        {
            this.RequestHandler.POST("/attributes", attribute);
        }

        public void UpdateAttribute(Models.Attribute.Attribute attribute)
        {
            this.RequestHandler.PUT("/attributes", attribute);
        }

        public void DeleteAttribute(Guid uid)
        {
            // The body is null and the uid goes into the query string in the default hyphenated
            // 36-character Guid format.
            this.RequestHandler.DELETE("/attributes", null, new Dictionary<string, string> { { "uid", uid.ToString() } });
        }

        public List<Models.Attribute.Attribute> GetAttributes()
        {
            return this.RequestHandler.GET<List<Models.Attribute.Attribute>>("/attributes");
        }

        public List<Models.Attribute.Attribute> GetAttributes(IEnumerable<Guid> uids)
        {
            // The uids go in the POST body, so the whole set is fetched in one request.
            return this.RequestHandler.POST<List<Models.Attribute.Attribute>>("/attributes/batch", uids);
        }

        public Models.Attribute.Attribute GetAttribute(Guid uid)
        {
            // Interpolating a Guid uses the same default format, giving /attributes/ followed by
            // the hyphenated id.
            return this.RequestHandler.GET<Models.Attribute.Attribute>($"/attributes/{uid}");
        }

        public AttributeReferences GetAttributeReferences(Guid attributeUid)
        {
            return this.RequestHandler.GET<AttributeReferences>($"/attributes/{attributeUid}/references");
        }

        public List<AttributeReferences> GetAttributeReferences(List<Guid> attributeUids)
        {
            // Batch form of the reference lookup, with the uids posted as the body.
            return this.RequestHandler.POST<List<AttributeReferences>>($"/attributes/batch/references", attributeUids);
        }

        public void CreateAttributeScope(Models.Attribute.AttributeScope attributeScope)
        {
            this.RequestHandler.POST("/attributescopes", attributeScope);
        }

        public void UpdateAttributeScope(Models.Attribute.AttributeScope attributeScope)
        {
            this.RequestHandler.PUT("/attributescopes", attributeScope);
        }

        public void DeleteAttributeScope(Guid uid)
        {
            this.RequestHandler.DELETE("/attributescopes", null, new Dictionary<string, string> { { "uid", uid.ToString() } });
        }

        public List<Models.Attribute.AttributeScope> GetAttributeScopes()
        {
            return this.RequestHandler.GET<List<Models.Attribute.AttributeScope>>("/attributescopes");
        }

        public Models.Attribute.AttributeScope GetAttributeScope(Guid uid)
        {
            return this.RequestHandler.GET<Models.Attribute.AttributeScope>($"/attributescopes/{uid}");
        }

        public int CreateAttributeGroup(Models.Attribute.AttributeGroup attributeGroup)
        {
            // Unlike attribute and scope creation, this call reads an int from the response.
            return this.RequestHandler.POST<int>("/attributegroups", attributeGroup);
        }

        public void UpdateAttributeGroup(Models.Attribute.AttributeGroup attributeGroup)
        {
            this.RequestHandler.PUT("/attributegroups", attributeGroup);
        }

        public void DeleteAttributeGroup(int id)
        {
            // The int id is sent as a query parameter: id 7 becomes the key id with the value "7"
            // on the DELETE to /attributegroups.
            this.RequestHandler.DELETE("/attributegroups", null, new Dictionary<string, string> { { "id", id.ToString() } });
        }

        public List<Models.Attribute.AttributeGroup> GetAttributeGroups()
        {
            return this.RequestHandler.GET<List<Models.Attribute.AttributeGroup>>("/attributegroups");
        }

        public Models.Attribute.AttributeGroup GetAttributeGroup(int id)
        {
            return this.RequestHandler.GET<Models.Attribute.AttributeGroup>($"/attributegroups/{id}");
        }
    }
}
