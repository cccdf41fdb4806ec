using System;

namespace Welbelio.Glow.SDK;

/// <summary>
/// A value that holds exactly one of several typed slots. Type is the index of the held slot and
/// Get returns its value boxed; callers that only know the interface (REST client, service host)
/// use these two to unwrap a result without knowing its generic arguments.
/// </summary>
public interface IOneOf
{
    int Type { get; }
    object? Get();
}

/// <summary>
/// A OneOf whose last slot is the error slot (a PhotonException). Implemented by ResultOf.
/// </summary>
public interface IResultOf
{
    int Type { get; }
    object? Get();
    int GetExceptionTypeId();
    bool IsException();
    PhotonException? GetException();
}

/// <summary>
/// Base of a value holding one of 6 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 6-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5> : OneOfBase<T0, T1, T2, T3, T4, T5>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5) : base(type, value0, value1, value2, value3, value4, value5)
    {
    }
}

/// <summary>
/// Base of a value holding one of 7 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5, T6> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }
    public T6 Value6 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
        Value6 = value6;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else if (value is T6 v6) { Type = 6; Value6 = v6; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    protected OneOfBase(T6 value)
    {
        Type = 6;
        Value6 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public T6 AsType6()
    {
        if (Type != 6)
            throw new InvalidOperationException("Cannot return slot 6: the value holds slot " + Type);
        return Value6;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            6 => Value6,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 7-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5, T6> : OneOfBase<T0, T1, T2, T3, T4, T5, T6>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6) : base(type, value0, value1, value2, value3, value4, value5, value6)
    {
    }
}

/// <summary>
/// Base of a value holding one of 8 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }
    public T6 Value6 { get; }
    public T7 Value7 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
        Value6 = value6;
        Value7 = value7;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else if (value is T6 v6) { Type = 6; Value6 = v6; }
        else if (value is T7 v7) { Type = 7; Value7 = v7; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    protected OneOfBase(T6 value)
    {
        Type = 6;
        Value6 = value;
    }

    protected OneOfBase(T7 value)
    {
        Type = 7;
        Value7 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public T6 AsType6()
    {
        if (Type != 6)
            throw new InvalidOperationException("Cannot return slot 6: the value holds slot " + Type);
        return Value6;
    }

    public T7 AsType7()
    {
        if (Type != 7)
            throw new InvalidOperationException("Cannot return slot 7: the value holds slot " + Type);
        return Value7;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            6 => Value6,
            7 => Value7,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 8-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5, T6, T7> : OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7) : base(type, value0, value1, value2, value3, value4, value5, value6, value7)
    {
    }
}

/// <summary>
/// Base of a value holding one of 9 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }
    public T6 Value6 { get; }
    public T7 Value7 { get; }
    public T8 Value8 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
        Value6 = value6;
        Value7 = value7;
        Value8 = value8;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else if (value is T6 v6) { Type = 6; Value6 = v6; }
        else if (value is T7 v7) { Type = 7; Value7 = v7; }
        else if (value is T8 v8) { Type = 8; Value8 = v8; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    protected OneOfBase(T6 value)
    {
        Type = 6;
        Value6 = value;
    }

    protected OneOfBase(T7 value)
    {
        Type = 7;
        Value7 = value;
    }

    protected OneOfBase(T8 value)
    {
        Type = 8;
        Value8 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public T6 AsType6()
    {
        if (Type != 6)
            throw new InvalidOperationException("Cannot return slot 6: the value holds slot " + Type);
        return Value6;
    }

    public T7 AsType7()
    {
        if (Type != 7)
            throw new InvalidOperationException("Cannot return slot 7: the value holds slot " + Type);
        return Value7;
    }

    public T8 AsType8()
    {
        if (Type != 8)
            throw new InvalidOperationException("Cannot return slot 8: the value holds slot " + Type);
        return Value8;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            6 => Value6,
            7 => Value7,
            8 => Value8,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 9-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5, T6, T7, T8> : OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8) : base(type, value0, value1, value2, value3, value4, value5, value6, value7, value8)
    {
    }
}

/// <summary>
/// Base of a value holding one of 10 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }
    public T6 Value6 { get; }
    public T7 Value7 { get; }
    public T8 Value8 { get; }
    public T9 Value9 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
        Value6 = value6;
        Value7 = value7;
        Value8 = value8;
        Value9 = value9;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else if (value is T6 v6) { Type = 6; Value6 = v6; }
        else if (value is T7 v7) { Type = 7; Value7 = v7; }
        else if (value is T8 v8) { Type = 8; Value8 = v8; }
        else if (value is T9 v9) { Type = 9; Value9 = v9; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    protected OneOfBase(T6 value)
    {
        Type = 6;
        Value6 = value;
    }

    protected OneOfBase(T7 value)
    {
        Type = 7;
        Value7 = value;
    }

    protected OneOfBase(T8 value)
    {
        Type = 8;
        Value8 = value;
    }

    protected OneOfBase(T9 value)
    {
        Type = 9;
        Value9 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public T6 AsType6()
    {
        if (Type != 6)
            throw new InvalidOperationException("Cannot return slot 6: the value holds slot " + Type);
        return Value6;
    }

    public T7 AsType7()
    {
        if (Type != 7)
            throw new InvalidOperationException("Cannot return slot 7: the value holds slot " + Type);
        return Value7;
    }

    public T8 AsType8()
    {
        if (Type != 8)
            throw new InvalidOperationException("Cannot return slot 8: the value holds slot " + Type);
        return Value8;
    }

    public T9 AsType9()
    {
        if (Type != 9)
            throw new InvalidOperationException("Cannot return slot 9: the value holds slot " + Type);
        return Value9;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            6 => Value6,
            7 => Value7,
            8 => Value8,
            9 => Value9,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 10-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9> : OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9) : base(type, value0, value1, value2, value3, value4, value5, value6, value7, value8, value9)
    {
    }
}

/// <summary>
/// Base of a value holding one of 11 typed slots. Only the slot named by Type is meaningful;
/// the others keep their default value.
/// </summary>
[Serializable]
public abstract class OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : IOneOf
{
    public int Type { get; }
    public T0 Value0 { get; }
    public T1 Value1 { get; }
    public T2 Value2 { get; }
    public T3 Value3 { get; }
    public T4 Value4 { get; }
    public T5 Value5 { get; }
    public T6 Value6 { get; }
    public T7 Value7 { get; }
    public T8 Value8 { get; }
    public T9 Value9 { get; }
    public T10 Value10 { get; }

    protected OneOfBase(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9, T10 value10)
    {
        Type = type;
        Value0 = value0;
        Value1 = value1;
        Value2 = value2;
        Value3 = value3;
        Value4 = value4;
        Value5 = value5;
        Value6 = value6;
        Value7 = value7;
        Value8 = value8;
        Value9 = value9;
        Value10 = value10;
    }

    /// <summary>
    /// Puts the value into the first slot whose type it is an instance of; a value of none of
    /// the slot types (or null) is rejected.
    /// </summary>
    protected OneOfBase(object value)
    {
        if (value is T0 v0) { Type = 0; Value0 = v0; }
        else if (value is T1 v1) { Type = 1; Value1 = v1; }
        else if (value is T2 v2) { Type = 2; Value2 = v2; }
        else if (value is T3 v3) { Type = 3; Value3 = v3; }
        else if (value is T4 v4) { Type = 4; Value4 = v4; }
        else if (value is T5 v5) { Type = 5; Value5 = v5; }
        else if (value is T6 v6) { Type = 6; Value6 = v6; }
        else if (value is T7 v7) { Type = 7; Value7 = v7; }
        else if (value is T8 v8) { Type = 8; Value8 = v8; }
        else if (value is T9 v9) { Type = 9; Value9 = v9; }
        else if (value is T10 v10) { Type = 10; Value10 = v10; }
        else throw new ArgumentException("Value of type " + (value?.GetType().FullName ?? "null") + " fits none of the slots", nameof(value));
    }

    protected OneOfBase(T0 value)
    {
        Type = 0;
        Value0 = value;
    }

    protected OneOfBase(T1 value)
    {
        Type = 1;
        Value1 = value;
    }

    protected OneOfBase(T2 value)
    {
        Type = 2;
        Value2 = value;
    }

    protected OneOfBase(T3 value)
    {
        Type = 3;
        Value3 = value;
    }

    protected OneOfBase(T4 value)
    {
        Type = 4;
        Value4 = value;
    }

    protected OneOfBase(T5 value)
    {
        Type = 5;
        Value5 = value;
    }

    protected OneOfBase(T6 value)
    {
        Type = 6;
        Value6 = value;
    }

    protected OneOfBase(T7 value)
    {
        Type = 7;
        Value7 = value;
    }

    protected OneOfBase(T8 value)
    {
        Type = 8;
        Value8 = value;
    }

    protected OneOfBase(T9 value)
    {
        Type = 9;
        Value9 = value;
    }

    protected OneOfBase(T10 value)
    {
        Type = 10;
        Value10 = value;
    }

    public T0 AsType0()
    {
        if (Type != 0)
            throw new InvalidOperationException("Cannot return slot 0: the value holds slot " + Type);
        return Value0;
    }

    public T1 AsType1()
    {
        if (Type != 1)
            throw new InvalidOperationException("Cannot return slot 1: the value holds slot " + Type);
        return Value1;
    }

    public T2 AsType2()
    {
        if (Type != 2)
            throw new InvalidOperationException("Cannot return slot 2: the value holds slot " + Type);
        return Value2;
    }

    public T3 AsType3()
    {
        if (Type != 3)
            throw new InvalidOperationException("Cannot return slot 3: the value holds slot " + Type);
        return Value3;
    }

    public T4 AsType4()
    {
        if (Type != 4)
            throw new InvalidOperationException("Cannot return slot 4: the value holds slot " + Type);
        return Value4;
    }

    public T5 AsType5()
    {
        if (Type != 5)
            throw new InvalidOperationException("Cannot return slot 5: the value holds slot " + Type);
        return Value5;
    }

    public T6 AsType6()
    {
        if (Type != 6)
            throw new InvalidOperationException("Cannot return slot 6: the value holds slot " + Type);
        return Value6;
    }

    public T7 AsType7()
    {
        if (Type != 7)
            throw new InvalidOperationException("Cannot return slot 7: the value holds slot " + Type);
        return Value7;
    }

    public T8 AsType8()
    {
        if (Type != 8)
            throw new InvalidOperationException("Cannot return slot 8: the value holds slot " + Type);
        return Value8;
    }

    public T9 AsType9()
    {
        if (Type != 9)
            throw new InvalidOperationException("Cannot return slot 9: the value holds slot " + Type);
        return Value9;
    }

    public T10 AsType10()
    {
        if (Type != 10)
            throw new InvalidOperationException("Cannot return slot 10: the value holds slot " + Type);
        return Value10;
    }

    public object? Get()
    {
        return Type switch
        {
            0 => Value0,
            1 => Value1,
            2 => Value2,
            3 => Value3,
            4 => Value4,
            5 => Value5,
            6 => Value6,
            7 => Value7,
            8 => Value8,
            9 => Value9,
            10 => Value10,
            _ => throw new InvalidOperationException("Invalid Type Id")
        };
    }
}

/// <summary>
/// Plain 11-slot OneOf, the counterpart ResultOf converts to and from.
/// </summary>
[Serializable]
public sealed class OneOf<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>
{
    public OneOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, T7 value7, T8 value8, T9 value9, T10 value10) : base(type, value0, value1, value2, value3, value4, value5, value6, value7, value8, value9, value10)
    {
    }
}
