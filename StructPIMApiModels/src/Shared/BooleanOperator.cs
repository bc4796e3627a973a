namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// How the filters or sub-queries of a query combine.
    /// </summary>
    public enum BooleanOperator
    {
        And,
        Or
    }
}
