/*
 * Six members whose implicit values 0 to 5 follow declaration order, so reordering changes them.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public enum WhichIsBetter
    {
        BiggerIsBetter,
        SmallerIsBetter,
        YesIsBetter,
        NoIsBetter,
        BySorting,
        Indifferent
    }
}
