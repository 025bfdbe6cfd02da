/*
 * Shared LitJson contracts with no logic of their own: a record for one reflected member, the
 * kinds a JSON value can take, a wrapper interface that is at once list, ordered dictionary and
 * typed scalar, and delegate shapes for writing values out, reading them in and creating wrappers.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Reflection;
 
namespace LitJson
{
    /// <summary>
    /// Bundles a reflected member with a flag and a Type; being a struct, it is copied on each
    /// assignment.
    /// </summary>
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
 
 
namespace LitJson
{
    #region Interfaces
 
    /// <summary>
    /// None comes first, so a default-initialised JsonType is None.
    /// </summary>
    public enum JsonType {
        None,
 
        Object,
        Array,
        String,
        Int,
        Long,
        Single,
        Double,
        Boolean
    }
 
    /// <summary>
    /// Deriving from IList and IOrderedDictionary lets one wrapper stand for a JSON array or object
    /// through the usual collection calls.
    /// </summary>
    public interface IJsonWrapper : IList, IOrderedDictionary {
        bool IsArray   { get; }
        bool IsBoolean { get; }
        bool IsSingle  { get; }
        bool IsDouble  { get; }
        bool IsInt     { get; }
        bool IsLong    { get; }
        bool IsObject  { get; }
        bool IsString  { get; }
        
        bool          GetBoolean ();
        float         GetSingle  ();
        double        GetDouble  ();
        int           GetInt     ();
        JsonType      GetJsonType();
        long          GetLong    ();
        string        GetString  ();
        
        void SetBoolean (bool val);
        void SetSingle  (float val);
        void SetDouble  (double val);
        void SetInt     (int val);
        void SetJsonType(JsonType type);
        void SetLong    (long val);
        void SetString  (string val);
        
        string ToJson ();
        void   ToJson (JsonWriter writer);
    }
 
    #endregion
}
 
namespace LitJson
{
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
 
 
namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
 
 
    public delegate IJsonWrapper WrapperFactory ();
}
