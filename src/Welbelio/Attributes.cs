/*
 * Declares marker attributes: SafeType flags types and is inherited by subclasses, and
 * StringConstructor names a type and method, defaulting to Construct, as text.
 */
using System;
using System.ComponentModel;

namespace Welbelio
{
    [AttributeUsage(AttributeTargets.All,
     Inherited = true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SafeTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of data types that are safe to deserialize by type name. It carries [SafeType], which
    /// its subclasses inherit.
    /// </summary>
    [SafeType]
    public abstract class SafeType
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StringConstructorAttribute : Attribute
    {
        public Type? ClassType { get; set; }

        public string MethodName { get; set; } = "Construct";

        public StringConstructorAttribute()
        {
        }

        public StringConstructorAttribute(Type ClassType)
        {
            this.ClassType = ClassType;
        }

        public override string ToString()
        {
            // With no ClassType this yields .Construct, with a leading dot, unlike StringValue.
            return ClassType?.FullName + "." + MethodName;
        }

        /// <summary>
        /// Gives FullName.MethodName, such as X.Foo.Construct, when ClassType is set, else
        /// MethodName alone; setting clears ClassType, so a full dotted name is kept whole in
        /// MethodName.
        /// </summary>
        public string StringValue
        {
            get
            {
                if (ClassType != null)
                {
                    return ClassType?.FullName + "." + MethodName;
                }
                return MethodName;
            }
            set
            {
                ClassType = null;
                MethodName = value;
            }
        }
    }
}
