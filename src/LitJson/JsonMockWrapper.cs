/*
 * Declares delegate shapes for importing values and exporting objects to a JsonWriter, in untyped
 * and generic forms.
 */
using System;

namespace LitJson {
    internal delegate Object ImporterFunc (Object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
};
