/*
 * Runs a round trip against the PIM API: builds a client from the base URL and API key arguments,
 * with fallbacks when either is missing, creates a variant of product 1, reads it back, prints its
 * attribute values and looks it up by SKU.
 */
using System;
using System.Collections.Generic;
using Struct.PIM.Api.Client;
using Struct.PIM.Api.Models.Shared;
using Struct.PIM.Api.Models.Variant;

// Usage: dotnet run --project example -- <base URL> <API key>
var client = new StructPIMApiClient(args.Length > 0 ? args[0] : "http://127.0.0.1:5080", args.Length > 1 ? args[1] : "secret");

// The tick count gives every run its own SKU.
var sku = "SKU-" + DateTime.Now.Ticks;
var name = new LocalizedDataBuilder<string>().Set("en-GB", "Claw hammer").Set("da-DK", "Kløfthammer").Result();
var id = client.Variants.CreateVariant(new CreateVariantModel
{
    ProductId = 1,
    Values = new Dictionary<string, object> { { "SKU", sku }, { "Name", name } }
});

var variant = client.Variants.GetVariant(id);
Console.WriteLine($"Created variant {variant.Id} of product {variant.ProductId} (structure {variant.ProductStructureUid})");

foreach (var value in client.Variants.GetVariantAttributeValues(id).Values)
    Console.WriteLine($"  {value.Key} = {value.Value}");

Console.WriteLine($"Variant with SKU {sku}: {client.Variants.GetInternalId("SKU", sku)}");
