/*
 * Holds an outcome that is exactly one of five, six or seven value kinds, or a PhotonException
 * error kept in an extra last slot of the OneOfBase union. Values come in through constructors or
 * implicit conversions from each slot type. A plain Exception is turned into a PhotonException by
 * PhotonException.FromException on the way in. The inherited active-slot index, Type, drives every
 * read: IsException compares it with ExceptionTypeId, ThrowIfException rethrows the stored error,
 * and Switch and Map dispatch to the handler for the live slot. Conversions to and from the
 * matching OneOf copy the index and every slot unchanged.
 */
using System;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Union of value slots 0 to 4 plus the error slot at index 5; Type, inherited from OneOfBase, says
/// which slot is live.
/// </summary>
[Serializable]
[HideApiDocumentation]
[SafeType]
public sealed class ResultOf<T0, T1, T2, T3, T4> : OneOfBase<T0, T1, T2, T3, T4, PhotonException>, IResultOf, IOneOf
{
    /// <summary>
    /// Index of the error slot, always the last one, after the five value slots T0..T4.
    /// </summary>
    public const Int32 ExceptionTypeId = 5;

    //-------------------------------------------//
    [System.Text.Json.Serialization.JsonConstructor]
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, PhotonException value5) : base(type, value0, value1, value2, value3, value4, value5)
    {

    }

    /// <summary>
    /// Same as the JSON constructor, but the error argument goes through
    /// PhotonException.FromException first, so callers can pass any exception type.
    /// </summary>
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, Exception value5) : base(type, value0, value1, value2, value3, value4, PhotonException.FromException(value5))
    {

    }

    /// <summary>
    /// Passes the untyped value to the OneOfBase constructor, and only that constructor decides
    /// which slot it lands in.
    /// </summary>
    public ResultOf(object value) : base(value)
    {

    }

    /// <summary>
    /// For each typed constructor, the overload the compiler picks fixes the slot: a T0 argument
    /// becomes index 0, a T4 argument index 4.
    /// </summary>
    public ResultOf(T0 value) : base(value)
    {

    }

    public ResultOf(T1 value) : base(value)
    {

    }

    public ResultOf(T2 value) : base(value)
    {

    }

    public ResultOf(T3 value) : base(value)
    {

    }

    public ResultOf(T4 value) : base(value)
    {

    }

    /// <summary>
    /// A PhotonException is stored as is, while the Exception overload below wraps its argument
    /// with FromException.
    /// </summary>
    public ResultOf(PhotonException value) : base(value)
    {

    }

    public ResultOf(Exception value) : base(PhotonException.FromException(value))
    {

    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(T0 t)
    {
        // With these conversions, a method declared to return this type can return a bare value or
        // exception; each one builds the result through the matching typed constructor.
        return new ResultOf<T0, T1, T2, T3, T4>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(T1 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(T2 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(T3 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(T4 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(Exception exception)
    {
        // Any Exception is wrapped with FromException. If the argument's static type is
        // PhotonException, C# picks the more specific operator below, so that exception is stored
        // without wrapping.
        return new ResultOf<T0, T1, T2, T3, T4>(PhotonException.FromException(exception));
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(PhotonException exception)
    {
        return new ResultOf<T0, T1, T2, T3, T4>(exception);
    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4>(OneOf<T0, T1, T2, T3, T4, PhotonException> oneOf)
    {
        // Copies the index and all six slots, unused ones included, through the JSON constructor,
        // so the live slot is kept.
        return new ResultOf<T0, T1, T2, T3, T4>(oneOf.Type, oneOf.Value0, oneOf.Value1, oneOf.Value2, oneOf.Value3, oneOf.Value4, oneOf.Value5);
    }

    public static implicit operator OneOf<T0, T1, T2, T3, T4, PhotonException>(ResultOf<T0, T1, T2, T3, T4> ResultOf)
    {
        // Reverse of the conversion above, with the same index and slot values passed across.
        return new OneOf<T0, T1, T2, T3, T4, PhotonException>(ResultOf.Type, ResultOf.Value0, ResultOf.Value1, ResultOf.Value2, ResultOf.Value3, ResultOf.Value4, ResultOf.Value5);
    }
    public Int32 GetExceptionTypeId()
    {
        // Exposed as an instance method so code that has only the interface can find the error
        // index, here 5.
        return ExceptionTypeId;
    }
    public bool IsException()
    {
        // True only when the error slot is live; any value slot, 0 to 4, gives false.
        return Type == ExceptionTypeId;
    }
    public PhotonException GetException()
    {
        // Reads slot 5 through the base AsType5 without checking Type here, so test IsException
        // first.
        return AsType5();
    }
    public void ThrowIfException()
    {
        if (IsException())
        {
            // Throws the stored PhotonException object itself; when a value slot is live this
            // method does nothing.
            throw GetException();
        }
    }
    public void Switch(
    Action<T0> mapper0,
    Action<T1> mapper1,
    Action<T2> mapper2,
    Action<T3> mapper3,
    Action<T4> mapper4,
    Action<Exception> mapperException)
    {
        // Only the handler for the live slot runs. If that handler is null, no later test can
        // match, because Type equals a single index, so control falls through to the throw. For
        // example, Type 2 with mapper2 null ends in Invalid Type Id.
        if (Type == 0 && mapper0 is not null)
        {
            mapper0(Value0);
            return;
        }
        if (Type == 1 && mapper1 is not null)
        {
            mapper1(Value1);
            return;
        }
        if (Type == 2 && mapper2 is not null)
        {
            mapper2(Value2);
            return;
        }
        if (Type == 3 && mapper3 is not null)
        {
            mapper3(Value3);
            return;
        }
        if (Type == 4 && mapper4 is not null)
        {
            mapper4(Value4);
            return;
        }
        if (Type == ExceptionTypeId && mapperException is not null)
        {
            // The PhotonException held in Value5 is handed to a handler typed on Exception.
            mapperException(Value5);
            return;
        }
        // Reached when Type is outside 0 to 5, or when the handler for the live slot is null.
        throw new Exception("Invalid Type Id");
    }
    public TRet Map<TRet>(
                  Func<T0, TRet> mapper0,
                  Func<T1, TRet> mapper1,
                  Func<T2, TRet> mapper2,
                  Func<T3, TRet> mapper3,
                  Func<T4, TRet> mapper4,
                  Func<Exception, TRet> mapperException)
    {
        // Unlike Switch, a null mapper for the live slot yields default(TRet) instead of throwing;
        // only an index outside 0 to 5 throws. The literal 5 here is the same index as
        // ExceptionTypeId.
        return Type switch
        {
            0 => mapper0 is not null ? mapper0(Value0) : default!,
            1 => mapper1 is not null ? mapper1(Value1) : default!,
            2 => mapper2 is not null ? mapper2(Value2) : default!,
            3 => mapper3 is not null ? mapper3(Value3) : default!,
            4 => mapper4 is not null ? mapper4(Value4) : default!,
            5 => mapperException is not null ? mapperException(Value5) : default!,
            _ => throw new Exception("Invalid Type Id")
        };
    }
}

/// <summary>
/// Six value slots at 0 to 5 push the error to index 6, so every error path here (AsType6, Value6,
/// case 6 in Map) sits one step later than in the five-slot form.
/// </summary>
[Serializable]
[HideApiDocumentation]
[SafeType]
public sealed class ResultOf<T0, T1, T2, T3, T4, T5> : OneOfBase<T0, T1, T2, T3, T4, T5, PhotonException>, IResultOf, IOneOf
{
    /// <summary>
    /// The error slot moves to index 6 here because there are six value slots.
    /// </summary>
    public const Int32 ExceptionTypeId = 6;

    //-------------------------------------------//
    [System.Text.Json.Serialization.JsonConstructor]
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, PhotonException value6) : base(type, value0, value1, value2, value3, value4, value5, value6)
    {

    }

    /// <summary>
    /// Converts the error argument with FromException before storing it at index 6.
    /// </summary>
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, Exception value6) : base(type, value0, value1, value2, value3, value4, value5, PhotonException.FromException(value6))
    {

    }

    /// <summary>
    /// Slot choice for an untyped value is left entirely to OneOfBase.
    /// </summary>
    public ResultOf(object value) : base(value)
    {

    }

    public ResultOf(T0 value) : base(value)
    {

    }

    public ResultOf(T1 value) : base(value)
    {

    }

    public ResultOf(T2 value) : base(value)
    {

    }

    public ResultOf(T3 value) : base(value)
    {

    }

    public ResultOf(T4 value) : base(value)
    {

    }

    /// <summary>
    /// T5 is a value slot in this form, so a T5 argument is stored at index 5 and is not an error.
    /// </summary>
    public ResultOf(T5 value) : base(value)
    {

    }

    public ResultOf(PhotonException value) : base(value)
    {

    }

    /// <summary>
    /// Any exception passed here is wrapped and stored in slot 6.
    /// </summary>
    public ResultOf(Exception value) : base(PhotonException.FromException(value))
    {

    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T0 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T1 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T2 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T3 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T4 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(T5 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(Exception exception)
    {
        // Same wrapping as in the five-slot form; a PhotonException argument takes the operator
        // below and is stored as is.
        return new ResultOf<T0, T1, T2, T3, T4, T5>(PhotonException.FromException(exception));
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(PhotonException exception)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5>(exception);
    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5>(OneOf<T0, T1, T2, T3, T4, T5, PhotonException> oneOf)
    {
        // All seven slots and the index are copied, so a OneOf whose Type is 6 stays an error
        // here.
        return new ResultOf<T0, T1, T2, T3, T4, T5>(oneOf.Type, oneOf.Value0, oneOf.Value1, oneOf.Value2, oneOf.Value3, oneOf.Value4, oneOf.Value5, oneOf.Value6);
    }

    public static implicit operator OneOf<T0, T1, T2, T3, T4, T5, PhotonException>(ResultOf<T0, T1, T2, T3, T4, T5> ResultOf)
    {
        return new OneOf<T0, T1, T2, T3, T4, T5, PhotonException>(ResultOf.Type, ResultOf.Value0, ResultOf.Value1, ResultOf.Value2, ResultOf.Value3, ResultOf.Value4, ResultOf.Value5, ResultOf.Value6);
    }
    public Int32 GetExceptionTypeId()
    {
        return ExceptionTypeId;
    }
    public bool IsException()
    {
        return Type == ExceptionTypeId;
    }
    public PhotonException GetException()
    {
        // Reads slot 6 without checking Type; call IsException first.
        return AsType6();
    }
    public void ThrowIfException()
    {
        if (IsException())
        {
            throw GetException();
        }
    }
    public void Switch(
    Action<T0> mapper0,
    Action<T1> mapper1,
    Action<T2> mapper2,
    Action<T3> mapper3,
    Action<T4> mapper4,
    Action<T5> mapper5,
    Action<Exception> mapperException)
    {
        // Same dispatch rule as the five-slot Switch: a null handler for the live slot falls
        // through to the throw instead of being skipped.
        if (Type == 0 && mapper0 is not null)
        {
            mapper0(Value0);
            return;
        }
        if (Type == 1 && mapper1 is not null)
        {
            mapper1(Value1);
            return;
        }
        if (Type == 2 && mapper2 is not null)
        {
            mapper2(Value2);
            return;
        }
        if (Type == 3 && mapper3 is not null)
        {
            mapper3(Value3);
            return;
        }
        if (Type == 4 && mapper4 is not null)
        {
            mapper4(Value4);
            return;
        }
        if (Type == 5 && mapper5 is not null)
        {
            // Value5 here is an ordinary T5 value, unlike the five-slot form where index 5 holds
            // the error.
            mapper5(Value5);
            return;
        }
        if (Type == ExceptionTypeId && mapperException is not null)
        {
            mapperException(Value6);
            return;
        }
        // Thrown for a Type outside 0 to 6, or when the live slot's handler is null.
        throw new Exception("Invalid Type Id");
    }
    public TRet Map<TRet>(
                  Func<T0, TRet> mapper0,
                  Func<T1, TRet> mapper1,
                  Func<T2, TRet> mapper2,
                  Func<T3, TRet> mapper3,
                  Func<T4, TRet> mapper4,
                  Func<T5, TRet> mapper5,
                  Func<Exception, TRet> mapperException)
    {
        // A null mapper for the live slot returns default(TRet); for example, Type 6 with
        // mapperException null returns default and does not throw.
        return Type switch
        {
            0 => mapper0 is not null ? mapper0(Value0) : default!,
            1 => mapper1 is not null ? mapper1(Value1) : default!,
            2 => mapper2 is not null ? mapper2(Value2) : default!,
            3 => mapper3 is not null ? mapper3(Value3) : default!,
            4 => mapper4 is not null ? mapper4(Value4) : default!,
            5 => mapper5 is not null ? mapper5(Value5) : default!,
            6 => mapperException is not null ? mapperException(Value6) : default!,
            _ => throw new Exception("Invalid Type Id")
        };
    }
}

/// <summary>
/// Seven value slots at 0 to 6 place the error at index 7, the largest shape here; its error reads
/// use AsType7 and Value7.
/// </summary>
[Serializable]
[HideApiDocumentation]
[SafeType]
public sealed class ResultOf<T0, T1, T2, T3, T4, T5, T6> : OneOfBase<T0, T1, T2, T3, T4, T5, T6, PhotonException>, IResultOf, IOneOf
{
    /// <summary>
    /// The error slot is index 7, after the seven value slots.
    /// </summary>
    public const Int32 ExceptionTypeId = 7;

    //-------------------------------------------//
    [System.Text.Json.Serialization.JsonConstructor]
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, PhotonException value7) : base(type, value0, value1, value2, value3, value4, value5, value6, value7)
    {

    }

    /// <summary>
    /// The error argument is wrapped by FromException and stored at index 7.
    /// </summary>
    public ResultOf(int type, T0 value0, T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6, Exception value7) : base(type, value0, value1, value2, value3, value4, value5, value6, PhotonException.FromException(value7))
    {

    }

    /// <summary>
    /// Leaves slot selection for an untyped value to OneOfBase.
    /// </summary>
    public ResultOf(object value) : base(value)
    {

    }

    public ResultOf(T0 value) : base(value)
    {

    }

    public ResultOf(T1 value) : base(value)
    {

    }

    public ResultOf(T2 value) : base(value)
    {

    }

    public ResultOf(T3 value) : base(value)
    {

    }

    public ResultOf(T4 value) : base(value)
    {

    }

    public ResultOf(T5 value) : base(value)
    {

    }

    /// <summary>
    /// A T6 argument is stored at index 6, the last value slot before the error.
    /// </summary>
    public ResultOf(T6 value) : base(value)
    {

    }

    public ResultOf(PhotonException value) : base(value)
    {

    }

    /// <summary>
    /// Wraps any exception into slot 7.
    /// </summary>
    public ResultOf(Exception value) : base(PhotonException.FromException(value))
    {

    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T0 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T1 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T2 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T3 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T4 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T5 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(T6 t)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(t);
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(Exception exception)
    {
        // A PhotonException argument takes the more specific operator below and is not wrapped
        // again.
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(PhotonException.FromException(exception));
    }

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(PhotonException exception)
    {
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(exception);
    }

    //-------------------------------------------//

    public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6>(OneOf<T0, T1, T2, T3, T4, T5, T6, PhotonException> oneOf)
    {
        // Copies the index and all eight slots, so the live slot survives the conversion.
        return new ResultOf<T0, T1, T2, T3, T4, T5, T6>(oneOf.Type, oneOf.Value0, oneOf.Value1, oneOf.Value2, oneOf.Value3, oneOf.Value4, oneOf.Value5, oneOf.Value6, oneOf.Value7);
    }

    public static implicit operator OneOf<T0, T1, T2, T3, T4, T5, T6, PhotonException>(ResultOf<T0, T1, T2, T3, T4, T5, T6> ResultOf)
    {
        // Reverse copy, with the same index and slots.
        return new OneOf<T0, T1, T2, T3, T4, T5, T6, PhotonException>(ResultOf.Type, ResultOf.Value0, ResultOf.Value1, ResultOf.Value2, ResultOf.Value3, ResultOf.Value4, ResultOf.Value5, ResultOf.Value6, ResultOf.Value7);
    }
    public Int32 GetExceptionTypeId()
    {
        return ExceptionTypeId;
    }
    public bool IsException()
    {
        return Type == ExceptionTypeId;
    }
    public PhotonException GetException()
    {
        // Reads slot 7 without checking Type; guard with IsException.
        return AsType7();
    }
    public void ThrowIfException()
    {
        if (IsException())
        {
            // Throws only when Type is 7.
            throw GetException();
        }
    }
    public void Switch(
    Action<T0> mapper0,
    Action<T1> mapper1,
    Action<T2> mapper2,
    Action<T3> mapper3,
    Action<T4> mapper4,
    Action<T5> mapper5,
    Action<T6> mapper6,
    Action<Exception> mapperException)
    {
        // The same first-match rule holds: one index at most can match, and a null handler for it
        // ends in the throw below.
        if (Type == 0 && mapper0 is not null)
        {
            mapper0(Value0);
            return;
        }
        if (Type == 1 && mapper1 is not null)
        {
            mapper1(Value1);
            return;
        }
        if (Type == 2 && mapper2 is not null)
        {
            mapper2(Value2);
            return;
        }
        if (Type == 3 && mapper3 is not null)
        {
            mapper3(Value3);
            return;
        }
        if (Type == 4 && mapper4 is not null)
        {
            mapper4(Value4);
            return;
        }
        if (Type == 5 && mapper5 is not null)
        {
            mapper5(Value5);
            return;
        }
        if (Type == 6 && mapper6 is not null)
        {
            mapper6(Value6);
            return;
        }
        if (Type == ExceptionTypeId && mapperException is not null)
        {
            // Value7 holds the PhotonException and is passed to the Exception-typed handler.
            mapperException(Value7);
            return;
        }
        // Reached for a Type outside 0 to 7, or for a null handler on the live slot.
        throw new Exception("Invalid Type Id");
    }
    public TRet Map<TRet>(
                  Func<T0, TRet> mapper0,
                  Func<T1, TRet> mapper1,
                  Func<T2, TRet> mapper2,
                  Func<T3, TRet> mapper3,
                  Func<T4, TRet> mapper4,
                  Func<T5, TRet> mapper5,
                  Func<T6, TRet> mapper6,
                  Func<Exception, TRet> mapperException)
    {
        // Index 7 here plays the role of ExceptionTypeId. A null mapper for the live slot gives
        // default(TRet), and any index outside 0 to 7 throws.
        return Type switch
        {
            0 => mapper0 is not null ? mapper0(Value0) : default!,
            1 => mapper1 is not null ? mapper1(Value1) : default!,
            2 => mapper2 is not null ? mapper2(Value2) : default!,
            3 => mapper3 is not null ? mapper3(Value3) : default!,
            4 => mapper4 is not null ? mapper4(Value4) : default!,
            5 => mapper5 is not null ? mapper5(Value5) : default!,
            6 => mapper6 is not null ? mapper6(Value6) : default!,
            7 => mapperException is not null ? mapperException(Value7) : default!,
            _ => throw new Exception("Invalid Type Id")
        };
    }
}
