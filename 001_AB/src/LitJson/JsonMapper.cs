/*
 * Shared types for JSON mapping: member metadata, context conditions, and delegate shapes for
 * exporters that write an object to a JsonWriter and importers that turn one value into another.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }

    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    /// <summary>
    /// Typed form of the object-based exporter above, taking a T instead of object.
    /// </summary>
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

    public delegate IJsonWrapper WrapperFactory ();
}
