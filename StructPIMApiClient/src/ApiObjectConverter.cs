/*
 * Turns caller objects such as products, variants, product groups and global list values into
 * nested ApiWriteObject lists for writes to the PIM API. Most public methods first check that a
 * batch holds a single runtime type, then map each item through ConvertObjectToApiWriteObjects.
 * That method reads the properties AttributeInfo describes and recurses into nested objects and
 * generic collections until ConsiderAsPrimitive stops it. Each ApiWriteObject it builds carries,
 * as KeyHash, an MD5 hex hash of its value's JSON form. The class holds no state.
 */
using Newtonsoft.Json;
using Struct.PIM.Api.Client.Entity;
using Struct.PIM.Api.Client.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Struct.PIM.Api.Client
{
    internal static class ApiObjectConverter
    {
        /// <summary>
        /// Returns one write-object list per item, in input order. The check compares runtime
        /// FullName, so items that share T but differ in concrete type are rejected. An empty list
        /// gives a distinct count of 0, passes, and yields an empty result.
        /// </summary>
        public static List<List<ApiWriteObject>> GetBaseApiObjects<T>(List<T> items)
        {
            if (items.Select(x => x.GetType().FullName).Distinct().Count() > 1)
            {
                throw new NotSupportedException("The PIM API does not support different types of objects to be processed at the same time. Please execute in batches with the same type of objects in each batch");
            }

            return items.Select(x => ConvertObjectToApiWriteObjects(x)).ToList();
        }

        /// <summary>
        /// Alias and ExternalRef are copied to the top level, and the same group object is also
        /// converted through its attribute-marked properties.
        /// </summary>
        public static List<ProductGroupApiObject> GetProductGroupApiObjects<T>(List<T> productGroups) where T : IProductGroup
        {
            if (productGroups.Select(x => x.GetType().FullName).Distinct().Count() > 1)
            {
                throw new NotSupportedException("The PIM API does not support different types of objects to be processed at the same time. Please execute in batches with the same type of objects in each batch");
            }

            return productGroups.Select(x => new ProductGroupApiObject
            {
                Alias = x.Alias,
                ExternalRef = x.ExternalRef,
                ApiWriteObjects = ConvertObjectToApiWriteObjects(x)
            }).ToList();
        }

        /// <summary>
        /// A null PrimaryProductGroup converts to null, because the converter returns null for
        /// null. A null ProductGroups stays null through the ?. operator.
        /// </summary>
        public static List<ProductApiObject> GetProductApiObjects<TProductGroup>(List<IProduct<TProductGroup>> products)
        {
            if (products.Select(x => x.GetType().FullName).Distinct().Count() > 1)
            {
                throw new NotSupportedException("The PIM API does not support different types of objects to be processed at the same time. Please execute in batches with the same type of objects in each batch");
            }

            return products.Select(x => new ProductApiObject
            {
                ExternalRef = x.ExternalRef,
                AttributeValues = ConvertObjectToApiWriteObjects(x),
                PrimaryProductGroup = ConvertObjectToApiWriteObjects(x.PrimaryProductGroup),
                ProductGroups = x.ProductGroups?.Select(y => ConvertObjectToApiWriteObjects(y)).ToList(),
                RefKey = x.RefKey,
                ConfigurationAlias = x.ConfigurationAlias,
                ProductTypeAlias = x.ProductTypeAlias,
                DeleteNonPresentProductGroupsWithRefKey = x.DeleteNonPresentProductGroupsWithRefKey
            }
            ).ToList();
        }

        /// <summary>
        /// ProductRef is converted as its own write-object list, in the same way as the product's
        /// attribute values.
        /// </summary>
        public static List<VariantApiObject> GetVariantApiObjects<TProductRef>(List<IVariant<TProductRef>> variants)
        {
            if (variants.Select(x => x.GetType().FullName).Distinct().Count() > 1)
            {
                throw new NotSupportedException("The PIM API does not support different types of objects to be processed at the same time. Please execute in batches with the same type of objects in each batch");
            }

            return variants.Select(x => new VariantApiObject
            {
                ExternalRef = x.ExternalRef,
                AttributeValues = ConvertObjectToApiWriteObjects(x),
                ProductRef = ConvertObjectToApiWriteObjects(x.ProductRef)

            }).ToList();
        }

        /// <summary>
        /// This update overload has no product reference, so ProductRef is left unset on each
        /// result.
        /// </summary>
        public static List<VariantApiObject> GetVariantApiObjects(List<IVariantUpdate> variants)
        {
            if (variants.Select(x => x.GetType().FullName).Distinct().Count() > 1)
            {
                throw new NotSupportedException("The PIM API does not support different types of objects to be processed at the same time. Please execute in batches with the same type of objects in each batch");
            }

            return variants.Select(x => new VariantApiObject
            {
                ExternalRef = x.ExternalRef,
                AttributeValues = ConvertObjectToApiWriteObjects(x),

            }).ToList();
        }

        /// <summary>
        /// Unlike the other public methods, this one does not check that all values share a type. A
        /// value with exactly one attribute-marked property is added as that single write object.
        /// Zero or several properties are wrapped in a new ApiWriteObject whose Value is the list.
        /// </summary>
        public static List<ApiWriteObject> GetGlobalListApiObjects<T>(List<T> globalListValues)
        {
            var list = new List<ApiWriteObject>();

            foreach (var apiObj in globalListValues)
            {
                var attributeValues = ConvertObjectToApiWriteObjects(apiObj);
                if (attributeValues.Count == 1)
                {
                    list.Add(attributeValues.Single());
                }
                else
                {
                    list.Add(new ApiWriteObject { Value = attributeValues });
                }
            }

            return list;
        }

        /// <summary>
        /// Returns null for null input and an empty list when AttributeInfo describes no
        /// properties. Otherwise it yields one entry per described property, in AttributeInfo's
        /// order.
        /// </summary>
        private static List<ApiWriteObject> ConvertObjectToApiWriteObjects(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            var attributeInfo = AttributeInfo.GetAttributeInfo(obj);

            var result = new List<ApiWriteObject>();

            foreach (var a in attributeInfo)
            {
                var itemValue = a.Property.GetValue(obj);
                // A null value is dropped only when its attribute sets ignoreNullValues. Otherwise
                // it is kept, and its hash is taken from the JSON "null".
                if (itemValue == null && a.Attribute.ignoreNullValues)
                {
                    continue;
                }

                var isKey = a.Attribute.isKey;
                var isParentKey = a.Attribute.isParentKey;
                var alias = a.Attribute.attributeAlias;


                if (itemValue != null)
                {
                    // Only generic types implementing IEnumerable enter here, such as List<T>. A
                    // string is not generic, so it takes the primitive path below.
                    if (itemValue.GetType().IsGenericType && itemValue is IEnumerable enumerable)
                    {
                        var resultList = new List<object>();
                        bool? considerAsPrimitive = null;
                        foreach (var item in enumerable)
                        {
                            object value = item;
                            // Only the first non-null element decides whether every element of the
                            // collection is expanded or passed through unchanged. The rest of the
                            // collection is not rechecked, so a mixed collection follows that
                            // element's kind.
                            considerAsPrimitive = considerAsPrimitive ?? (item == null ? (bool?)null : ConsiderAsPrimitive(item));
                            if (considerAsPrimitive == false)
                            {
                                // Each complex element is expanded and wrapped with the enclosing
                                // property's alias and key flags. Its hash is taken from the
                                // element's own converted list.
                                var subJson = ConvertObjectToApiWriteObjects(item);
                                value = new ApiWriteObject
                                {
                                    Alias = alias,
                                    IsParentKey = isParentKey,
                                    Value = subJson,
                                    IsKey = isKey,
                                    KeyHash = GetMd5Hash(subJson)
                                };
                            }
                            resultList.Add(value);
                        }
                        // The property's value becomes a plain list holding either the raw
                        // elements or the wrapped element objects.
                        itemValue = resultList;
                    }
                    else if (!ConsiderAsPrimitive(itemValue))
                    {
                        // A single nested object becomes its converted list directly, without the
                        // per-element wrapper that collection elements get.
                        itemValue = ConvertObjectToApiWriteObjects(itemValue);
                    }
                }
                

                // KeyHash is computed after conversion, so nested values are hashed in their
                // converted form rather than as the original object.
                result.Add(new ApiWriteObject
                {
                    IsKey = isKey,
                    IsParentKey = isParentKey,
                    Alias = alias,
                    Value = itemValue,
                    KeyHash = GetMd5Hash(itemValue)
                });
            }

            return result;
        }

        /// <summary>
        /// Equal values that serialize to the same JSON give the same hash. MD5's 16 bytes become
        /// 32 lowercase hex characters, two per byte.
        /// </summary>
        private static string GetMd5Hash(object input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(input)));
                var sBuilder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }

                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Because || stops at the first true test, AttributeInfo is consulted only for types
        /// outside the listed ones. Any such type with no attribute-marked properties is still
        /// passed through as a plain value.
        /// </summary>
        private static bool ConsiderAsPrimitive(object value)
        {
            var type = value.GetType();
            return type.IsPrimitive
                            || type == typeof(string)
                            || type == typeof(DateTime)
                            || type == typeof(DateTimeOffset)
                            || type == typeof(Decimal)
                            || AttributeInfo.GetAttributeInfo(value).Count == 0;
        }
    }
}
