/*
 * Declares OnHintCall, a parameterless callback signature with no return value.
 */
namespace UtilCollections
{
    public delegate void OnHintCall ();
}
