namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// How a field filter compares a field with its value.
    /// </summary>
    public enum QueryOperator
    {
        Equals,
        NotEquals,
        GreaterThan,
        LessThan,
        Contains
    }
}
