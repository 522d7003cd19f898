/*
 * Declares an empty class with no members, fields or behaviour.
 */
namespace DentedPixel
{
    public class LeanDummy
    {
    }
}
