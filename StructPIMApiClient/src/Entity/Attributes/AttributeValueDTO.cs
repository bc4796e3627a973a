/*
 * Holds one attribute value as a flat set of properties, where the AttributeValueType string
 * decides which properties carry the data. GetSubValue and TypedAs both switch on that string.
 * GetSubValue walks into complex values, or single-choice fixed list values, to find a nested
 * value by alias. TypedAs picks the matching properties and casts them to a type the caller
 * chooses. Nested and referenced values are AttributeValueDTO instances themselves, so GetSubValue
 * recurses through them.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AttributeValueDTO
    {
        public Guid Uid { get; set; }

        public Guid AttributeUid { get; set; }

        /// <summary>
        /// Compared by exact, case-sensitive match in GetSubValue and TypedAs; a type not listed in
        /// TypedAs leaves the value null, so it returns default(T).
        /// </summary>
        public string AttributeValueType { get; set; }

        public bool? IsTrue { get; set; }

        public string CalculatedValue { get; set; }

        public TranslatedValue<string> LocalizedCalculatedValue { get; set; }

        /// <summary>
        /// Filled for complex values; GetSubValue searches it by AttributeAlias and TypedAs returns
        /// the list itself.
        /// </summary>
        public List<AttributeValueDTO> SubAttributeValues { get; set; }

        public DateTimeOffset? DateTime { get; set; }

        public List<Guid> ReferencedAttributeValueUids { get; set; }

        /// <summary>
        /// Selected entries of a fixed list value; when only one value is allowed, GetSubValue and
        /// TypedAs use just the first element.
        /// </summary>
        public List<AttributeValueDTO> ReferencedAttributeValues
        {
            get;
            set;
        }

        public List<string> ReferencedAttributeUidPaths { get; set; }

        public Dictionary<string, string> ReferencedAttributesAliasPaths { get; set; }

        public List<AttributeDTO> ReferencedAttributes { get; set; }

        public int? SortOrder { get; set; }

        public TranslatedValue<int?> LocalizedImageId { get; set; }

        public List<ProductReferenceDTO> ItemReferences { get; set; }

        public TranslatedValue<decimal?> LocalizedX { get; set; }

        public TranslatedValue<decimal?> LocalizedY { get; set; }

        public TranslatedValue<decimal?> LocalizedZ { get; set; }

        public TranslatedValue<decimal?> LocalizedFrom { get; set; }

        public TranslatedValue<decimal?> LocalizedTo { get; set; }

        public string Text { get; set; }

        public decimal? X { get; set; }

        public decimal? Y { get; set; }

        public decimal? Z { get; set; }

        public TranslatedValue<List<int>> LocalizedMediaIds
        {
            get;
            set;
        }

        public TranslatedValue<List<int>> LocalizedContentIds
        {
            get;
            set;
        }

        public List<int> MediaIds { get; set; }

        public List<int> ContentIds { get; set; }

        public decimal? From { get; set; }

        public decimal? To { get; set; }

        public TranslatedValue<string> LocalizedText { get; set; }

        public bool IsLocalized { get; set; }

        /// <summary>
        /// Tri-state: GetSubValue acts only on an explicit true or false, so null makes a fixed
        /// list value fall through to the final exception, while TypedAs treats null like false.
        /// </summary>
        public bool? AllowMultipleValues { get; set; }

        /// <summary>
        /// GetSubValue matches this with ordinal string equality; if several sub values share an
        /// alias, the first one wins.
        /// </summary>
        public string AttributeAlias { get; set; }

        public string Reference { get; set; }

        /// <summary>
        /// Returns the sub value of this value. It can only fetch sub values of Complex and FixedList values
        /// </summary>
        /// <param name="alias">The alias of the sub value</param>
        public AttributeValueDTO GetSubValue(string alias)
        {
            // A null SubAttributeValues list yields null here rather than an exception.
            if (this.AttributeValueType == "ComplexAttributeValue")
            {
                return this.SubAttributeValues?.FirstOrDefault(x => x.AttributeAlias == alias);
            }

            // Delegates to the single selected entry, whose own GetSubValue applies the same
            // rules; an empty selection returns null.
            if (this.AttributeValueType == "FixedListAttributeValue" && this.AllowMultipleValues == false)
            {
                return this.ReferencedAttributeValues.FirstOrDefault()?.GetSubValue(alias);
            }

            // Several selections make the target ambiguous, so the caller must pick one entry from
            // ReferencedAttributeValues and call GetSubValue on it.
            if (this.AttributeValueType == "FixedListAttributeValue" && this.AllowMultipleValues == true)
            {
                throw new InvalidOperationException("This is a fixed list attribute with multiple values. Thus a subvalue cannot be fetched. Select one of the referenced values and then select the subvalue of it");
            }

            // Reached by every other value type and by a fixed list whose AllowMultipleValues is
            // null.
            throw new InvalidOperationException("This attribute does not contain sub attributes");
        }

        /// <summary>
        /// Allows you to typecast the value to your type. This works for all non complex types and then allows you to directly access 
        /// the value (which is based on the attribute definition; e. g. is the value localizable, etc.).
        /// </summary>
        /// <typeparam name="T">The type you want the attribute value to be in. This has to match the underlying type of the attribute e. g. </typeparam>
        public T TypedAs<T>()
        {
            object value = null;
            // Maps each value type to the property or composite it is read from; composites such
            // as Area or Volume are built anew on each call, so reassigning their properties
            // leaves this DTO unchanged.
            switch (this.AttributeValueType)
            {
                case "LocalizedTextAttributeValue":
                    value = this.LocalizedText;
                    break;
                case "TextAttributeValue":
                    value = this.Text;
                    break;
                case "LocalizedNumberAttributeValue":
                    value = this.LocalizedX;
                    break;
                case "NumberAttributeValue":
                    // A boxed decimal? with a value reports decimal, so T may be decimal or
                    // decimal?.
                    value = this.X;
                    break;
                case "BooleanAttributeValue":
                    // A null IsTrue stays null, so TypedAs<bool>() returns false and
                    // TypedAs<bool?>() returns null.
                    value = this.IsTrue;
                    break;
                case "DateTimeAttributeValue":
                    value = this.DateTime;
                    break;
                case "LocalizedAreaAttributeValue":
                    value = new LocalizedArea { X = this.LocalizedX, Y = this.LocalizedY };
                    break;
                case "AreaAttributeValue":
                    value = new Area { X = this.X, Y = this.Y };
                    break;
                case "LocalizedRangeAttributeValue":
                    value = new LocalizedRange { From = this.LocalizedFrom, To = this.LocalizedTo };
                    break;
                case "RangeAttributeValue":
                    value = new Range { From = this.From, To = this.To };
                    break;
                case "LocalizedVolumeAttributeValue":
                    value = new LocalizedVolume { X = this.LocalizedX, Y = this.LocalizedY, Z = this.LocalizedZ };
                    break;
                case "VolumeAttributeValue":
                    value = new Volume { X = this.X, Y = this.Y, Z = this.Z };
                    break;
                case "FixedListAttributeValue":
                    // T should be List<AttributeValueDTO> when several values are allowed and
                    // AttributeValueDTO otherwise; an empty single-choice list gives default(T).
                    if (this.AllowMultipleValues == true) value = this.ReferencedAttributeValues; else value = this.ReferencedAttributeValues.FirstOrDefault();
                    break;
                case "ComplexAttributeValue":
                    value = this.SubAttributeValues;
                    break;
                case "ProductAttributeValue":
                    value = this.ItemReferences;
                    break;
                case "AttributeSelectorAttributeValue":
                    value = this.ReferencedAttributes;
                    break;
            }

            // A type mismatch throws, unless either the stored type or T is decimal or decimal?.
            // A nullable T such as bool? matches its underlying type, which is what a boxed value reports.
            if (value != null && value.GetType() != (Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)) && value.GetType() != typeof(decimal?) && typeof(T) != typeof(decimal?) && value.GetType() != typeof(decimal) && typeof(T) != typeof(decimal))
            {
                throw new InvalidOperationException("The type of the attribute value is not the same as specified in your request to get the attribute value. Correct type is: " + value.GetType());
            }

            // Covers empty values and unknown value types, e.g. TypedAs<decimal>() on a number
            // value with a null X returns 0.
            if (value == null)
            {
                return default(T);
            }
            else
            {
                // Unboxing needs T to be the stored type or its nullable form; because decimals
                // skip the check above, TypedAs<int>() on a number value throws
                // InvalidCastException here instead of InvalidOperationException.
                return (T)value;
            }
        }
    }
}
