/*
 * Declares internal member metadata and a Condition enum, plus WrapperFactory, a delegate that
 * returns IJsonWrapper instances.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Serialization;
namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }


    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
    public delegate IJsonWrapper WrapperFactory();
}
