/*
 * Describes a date attribute whose only extra setting is whether the time is shown.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    public class DateTimeAttribute : Attribute
    {
        public bool ShowTime { get; set; }
    }
}
