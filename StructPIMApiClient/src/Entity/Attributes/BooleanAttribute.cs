/*
 * Declares no members of its own, so it carries only what its base class defines.
 */
namespace Struct.PIM.Api.Client.Entity.Attributes
{
    using System;

    public class BooleanAttribute : Attribute
    {
    }
}
