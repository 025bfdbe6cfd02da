 
/*
 * Five internal LitJson context labels: array, object, property, non-property and value.
 */
namespace LitJson
{
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
