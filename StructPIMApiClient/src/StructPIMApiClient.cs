/*
 * Builds the public client. The constructor stores the base URL, key and timeout, reads this
 * assembly's version, and creates one RequestHandler from those four values. It then hands that
 * same handler to every endpoint object, so the endpoints share all connection settings, and the
 * handler must exist before they are created. SharedHelper adds a string extension that flags
 * identifiers containing a backslash or ending in any of a fixed set of file extensions.
 */
using System;

using Struct.PIM.Api.Client.Endpoints;

namespace Struct.PIM.Api.Client
{
    internal static class SharedHelper
    {
        /// <summary>
        /// Returns true when the identifier contains a backslash or ends with one of the listed
        /// suffixes. For example, "price.config" and "a\b" give true, while "price.CONFIG" gives
        /// false because EndsWith compares case-sensitively. A null identifier throws
        /// NullReferenceException at the Contains call.
        /// </summary>
        internal static bool IsIdentifierInvalidForUrl(this string identifier)
        {
            return identifier.Contains("\\")
            || identifier.EndsWith(".dd")
            || identifier.EndsWith(".asa")
            || identifier.EndsWith(".asax")
            || identifier.EndsWith(".ascx")
            || identifier.EndsWith(".master")
            || identifier.EndsWith(".skin")
            || identifier.EndsWith(".browser")
            || identifier.EndsWith(".sitemap")
            || identifier.EndsWith(".config")
            || identifier.EndsWith(".cs")
            || identifier.EndsWith(".csproj")
            || identifier.EndsWith(".vb")
            || identifier.EndsWith(".vbproj")
            || identifier.EndsWith(".webinfo")
            || identifier.EndsWith(".licx")
            || identifier.EndsWith(".resx")
            || identifier.EndsWith(".resources")
            || identifier.EndsWith(".mdb")
            || identifier.EndsWith(".vjsproj")
            || identifier.EndsWith(".java")
            || identifier.EndsWith(".jsl")
            || identifier.EndsWith(".ldb")
            || identifier.EndsWith(".dsdgm")
            || identifier.EndsWith(".ssdgm")
            || identifier.EndsWith(".lsad")
            || identifier.EndsWith(".ssmap")
            || identifier.EndsWith(".cd")
            || identifier.EndsWith(".dsprototype")
            || identifier.EndsWith(".lsaprototype")
            || identifier.EndsWith(".sdm")
            || identifier.EndsWith(".sdmDocument")
            || identifier.EndsWith(".mdf")
            || identifier.EndsWith(".ldf")
            || identifier.EndsWith(".ad")
            || identifier.EndsWith(".dd")
            || identifier.EndsWith(".ldd")
            || identifier.EndsWith(".sd")
            || identifier.EndsWith(".adprototype")
            || identifier.EndsWith(".lddprototype")
            || identifier.EndsWith(".exclude")
            || identifier.EndsWith(".refresh")
            || identifier.EndsWith(".compiled")
            || identifier.EndsWith(".msgx")
            || identifier.EndsWith(".vsdisco");
        }
    }

    public class StructPIMApiClient
    {
        public string BaseUrl { get; }

        /// <summary>
        /// Passed to the RequestHandler in milliseconds; the constructor default of 600000 is ten
        /// minutes.
        /// </summary>
        public int TimeoutInMilliseconds { get; }

        public string ApiKey { get; }

        /// <summary>
        /// Version of the executing assembly, read once at construction and passed on to the
        /// RequestHandler.
        /// </summary>
        public string ClientDllVersion { get; }

        private RequestHandler RequestHandler { get; }

        public CatalogueEndpoint Catalogues { get; }

        public LanguageEndpoint Languages { get; }

        public GlobalListEndpoint GlobalLists { get; }

        /// <summary>
        /// Unlike the three get-only endpoints above, this property and the following ones have
        /// public setters, so an endpoint can be replaced after construction.
        /// </summary>
        public ProductEndpoint Products { get; set; }

        public VariantEndpoint Variants { get; set; }

        public MiscEndpoint Miscellaneous { get; set; }

        public AttributeEndpoint Attributes { get; set; }

        public PublicationEndpoint Publications { get; set; }

        public AssetEndpoint Assets { get; set; }

        public ProductStructureEndpoint ProductStructures { get; set; }

        public CollectionEndpoint Collections { get; set; }

        public SecurityEndpoint Security { get; set; }

        public EnrichmentInsightEndpoint EnrichmentInsights { get; set; }

        public StructPIMApiClient(string baseUrl, string apiKey, int timeoutInMilliseconds = 600000)
        {
            BaseUrl = baseUrl;
            TimeoutInMilliseconds = timeoutInMilliseconds;
            ApiKey = apiKey;
            ClientDllVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Built before any endpoint so each constructor below receives a ready handler; if the
            // endpoints were created first, each would get null.
            RequestHandler = new RequestHandler(BaseUrl, ApiKey, ClientDllVersion, TimeoutInMilliseconds);

            Catalogues = new CatalogueEndpoint(RequestHandler);
            Languages = new LanguageEndpoint(RequestHandler);
            GlobalLists = new GlobalListEndpoint(RequestHandler);
            Products = new ProductEndpoint(RequestHandler);
            Variants = new VariantEndpoint(RequestHandler);
            Miscellaneous = new MiscEndpoint(RequestHandler);
            Attributes = new AttributeEndpoint(RequestHandler);
            Publications = new PublicationEndpoint(RequestHandler);
            Assets = new AssetEndpoint(RequestHandler);
            ProductStructures = new ProductStructureEndpoint(RequestHandler);
            Collections = new CollectionEndpoint(RequestHandler);
            Security = new SecurityEndpoint(RequestHandler);
            EnrichmentInsights = new EnrichmentInsightEndpoint(RequestHandler);
        }
    }
}
