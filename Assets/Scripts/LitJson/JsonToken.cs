/*
 * Two token sets: JsonToken for what a reader reports, ParserToken for internal grammar symbols.
 */
namespace LitJson
{
    public enum JsonToken {
        None,
 
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Single,
        Double,
        String,
        Boolean,
        Null
    }
 
    /// <summary>
    /// Members start at Char.MaxValue + 1, that is 65536, and count up by one, so no value clashes
    /// with a char code and both fit one int range.
    /// </summary>
    internal enum ParserToken {
        // Parser Stuff
        None                = System.Char.MaxValue + 1,
        Number,
        True,
        False,
        Null,
        CharSeq,
 
        // Single Char
        Char,
 
        //Parser Rules
        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,
 
        //End of Input
        End,
 
        // The empty rule
        Epsilon
    }
}
