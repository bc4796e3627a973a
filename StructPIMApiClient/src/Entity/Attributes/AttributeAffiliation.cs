/*
 * Names four affiliations; their implicit numeric values follow declaration order, so reordering
 * members changes them.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public enum AttributeAffiliation
    {
        ProductSpecification,
        ProductMasterData,
        GlobalList,
        ProductGroupMasterData,
    }
}
