using System;
using System.Text.Json.Serialization;


namespace Welbelio.Glow.SDK
{
    /// <summary>
    /// Represents a result type with eight possible values (including the no result type).
    /// </summary>
    [Serializable, HideApiDocumentation, SafeType]
    public sealed class ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>
        : OneOfBase<T0, T1, T2, T3, T4, T5, T6, T7, PhotonException>
        , IResultOf
    {
        /// <summary>
        /// The index of the exception type in the result.
        /// </summary>
        public const int ExceptionTypeId = 8;


        /// <summary>
        /// Initializes a new instance of the <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> class using the type index and value.
        /// </summary>
        /// <param name="type">The type index of the result value.</param>
        /// <param name="value0">The value associated with the type index.</param>
        [JsonConstructor]
        public ResultOf(
                int type,
                T0 value0,
                T1 value1,
                T2 value2,
                T3 value3,
                T4 value4,
                T5 value5,
                T6 value6,
                T7 value7,
                PhotonException value8)
            : base(type, value0, value1, value2, value3, value4, value5, value6, value7, value8) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> class using the type index and value.
        /// </summary>
        /// <param name="type">The type index of the result value.</param>
        /// <param name="value0">The value associated with the type index.</param>
        public ResultOf(
                int type,
                T0 value0,
                T1 value1,
                T2 value2,
                T3 value3,
                T4 value4,
                T5 value5,
                T6 value6,
                T7 value7,
                Exception value8)
            : base(type, value0, value1, value2, value3, value4, value5, value6, value7, PhotonException.FromException(value8)) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(object value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T0 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T1 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T2 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T3 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T4 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T5 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T6 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(T7 value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(PhotonException value)
            : base(value) { }

        /// <summary>
        /// Initializes a new instance of <see cref="ResultOf{T0, T1, T2, T3, T4, T5, T6, T7}"/> with a result or a value.
        /// </summary>
        /// <param name="value">The value containing the contents.</param>
        public ResultOf(Exception value)
            : base(PhotonException.FromException(value)) { }



        /// <summary>
        /// Casts the value of type T0 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T0.</param>
        /// <returns>A new ResultOf containing the value of type T0.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T0 t)
        {
            // The T0 overload is the one bound here, so the base constructor receives a statically
            // T0 value and the result is tagged as slot 0. This holds even when another type
            // parameter could also accept the value.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T1 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T1.</param>
        /// <returns>A new ResultOf containing the value of type T1.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T1 t)
        {
            // This routes to the T1 constructor, so the held value lands in slot 1 whatever
            // runtime type it has.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T2 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T2.</param>
        /// <returns>A new ResultOf containing the value of type T2.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T2 t)
        {
            // This routes to the T2 constructor, so the value is tagged as slot 2.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T3 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T3.</param>
        /// <returns>A new ResultOf containing the value of type T3.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T3 t)
        {
            // This routes to the T3 constructor, so the value is tagged as slot 3.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T4 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T4.</param>
        /// <returns>A new ResultOf containing the value of type T4.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T4 t)
        {
            // This routes to the T4 constructor, so the value is tagged as slot 4.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T5 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T5.</param>
        /// <returns>A new ResultOf containing the value of type T5.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T5 t)
        {
            // This routes to the T5 constructor, so the value is tagged as slot 5.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T6 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T6.</param>
        /// <returns>A new ResultOf containing the value of type T6.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T6 t)
        {
            // This routes to the T6 constructor, so the value is tagged as slot 6.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }
        /// <summary>
        /// Casts the value of type T7 to a ResultOf.
        /// </summary>
        /// <param name="t">The value of type T7.</param>
        /// <returns>A new ResultOf containing the value of type T7.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(T7 t)
        {
            // This routes to the T7 constructor, so the value is tagged as slot 7.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(t);
        }

        /// <summary>
        /// Casts the value of type Exception to a ResultOf.
        /// </summary>
        /// <param name="exception">The value of type Exception.</param>
        /// <returns>A new ResultOf containing the value of type Exception.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(Exception exception)
        {
            // A plain Exception is first converted by PhotonException.FromException, because the
            // error slot only holds PhotonException. That slot is ExceptionTypeId, 8 here. Callers
            // therefore get back the converted object, not the instance they passed in.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(PhotonException.FromException(exception));
        }
        /// <summary>
        /// Casts the value of type PhotonException to a ResultOf.
        /// </summary>
        /// <param name="exception">The value of type PhotonException.</param>
        /// <returns>A new ResultOf containing the value of type PhotonException.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(PhotonException exception)
        {
            // A PhotonException goes straight into the error slot (index 8) without conversion.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(exception);
        }


        /// <summary>
        /// Casts the value of a OneOf to a ResultOf.
        /// </summary>
        /// <param name="oneOf">The OneOf.</param>
        /// <returns>A new ResultOf containing the value of type OneOf.</returns>
        public static implicit operator ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(OneOf<T0, T1, T2, T3, T4, T5, T6, T7, PhotonException> oneOf)
        {
            // This copies the tag and every slot by position, so OneOf slot 8 must stay the
            // PhotonException slot for the tag to keep meaning "error". For example, a OneOf with
            // Type 3 becomes a ResultOf with Type 3 holding Value3. No check is made that Type
            // lies in 0..8.
            return new ResultOf<T0, T1, T2, T3, T4, T5, T6, T7>(
                    oneOf.Type, 
                    oneOf.Value0, oneOf.Value1, oneOf.Value2, oneOf.Value3, oneOf.Value4, oneOf.Value5, oneOf.Value6, oneOf.Value7, oneOf.Value8);
        }



        /// <summary>
        /// Casts the value of a ResultOf to a OneOf.
        /// </summary>
        /// <param name="ResultOf">The ResultOf.</param>
        /// <returns>A new OneOf containing the value of type ResultOf.</returns>
        public static implicit operator OneOf<T0, T1, T2, T3, T4, T5, T6, T7, PhotonException>(ResultOf<T0, T1, T2, T3, T4, T5, T6, T7> ResultOf)
        {
            // This is the inverse of the conversion above. Type and all nine slots are passed
            // through unchanged, so a round trip keeps the same tag and values.
            return new OneOf<T0, T1, T2, T3, T4, T5, T6, T7, PhotonException>(
                         ResultOf.Type,
                         ResultOf.Value0, ResultOf.Value1, ResultOf.Value2, ResultOf.Value3, ResultOf.Value4, ResultOf.Value5, ResultOf.Value6, ResultOf.Value7, ResultOf.Value8);
        }



        /// <summary>
        /// Gets the type id of the exception type.
        /// </summary>
        /// <returns>The Type Id of the exception type in the result.</returns>
        public int GetExceptionTypeId() => ExceptionTypeId;
        /// <summary>
        /// Determines whether the state of the OneOf is an exception.
        /// </summary>
        /// <returns>True when state is an exception; else false.</returns>
        public bool IsException() => Type == ExceptionTypeId;
        /// <summary>
        /// Gets the exception of the OneOf if it is an exception.
        /// </summary>
        /// <returns>If the state is an exception, the exception; else, null.</returns>
        public PhotonException? GetException() => AsType8();
        /// <summary>
        /// Throws the exception if the state of the OneOf is an exception.
        /// </summary>
        /// <exception cref="PhotonException">The Exception in the result when state is exception.</exception>
        public void ThrowIfException() { if (IsException()) { throw GetException()!; } }


        /// <summary>
        /// Executes the mapper that corresponds to the state of the OneOf.
        /// </summary>
        /// <param name="mapper0">The mapper called when the state is of type T0.</param>
        /// <param name="mapper1">The mapper called when the state is of type T1.</param>
        /// <param name="mapperException">The mapper called when the state is an exception.</param>
        /// <exception cref="Exception">Raised when the state of the type does not correspond to a field.</exception>
        public void Switch(Action<T0> mapper0, Action<T1> mapper1, Action<T2> mapper2, Action<T3> mapper3, Action<T4> mapper4, Action<T5> mapper5, Action<T6> mapper6, Action<T7> mapper7, Action<Exception> mapperException)
        {
            // Each check needs both the matching tag and a non-null handler. If the tag matches
            // but its handler is null, control falls through every later check and reaches the
            // throw below. Only one handler ever runs, because each branch returns.
            if (Type == 0 && mapper0 != null) { mapper0(Value0!); return; }
            if (Type == 1 && mapper1 != null) { mapper1(Value1!); return; }
            if (Type == 2 && mapper2 != null) { mapper2(Value2!); return; }
            if (Type == 3 && mapper3 != null) { mapper3(Value3!); return; }
            if (Type == 4 && mapper4 != null) { mapper4(Value4!); return; }
            if (Type == 5 && mapper5 != null) { mapper5(Value5!); return; }
            if (Type == 6 && mapper6 != null) { mapper6(Value6!); return; }
            if (Type == 7 && mapper7 != null) { mapper7(Value7!); return; }
            // Tag 8 is ExceptionTypeId. The stored PhotonException is passed to a handler typed as
            // Action<Exception>.
            if (Type == ExceptionTypeId && mapperException != null) { mapperException(Value8!); return; }

            // This is reached when Type is outside 0..8, or when the handler for the held tag is
            // null.
            throw new Exception("Invalid Type Id");
        }

        /// <summary>
        /// Executes the mapper that corresponds to the state of the OneOf and returns the result.
        /// </summary>
        /// <typeparam name="TRet">The return type of the mappers.</typeparam>
        /// <param name="mapper0">The mapper called when the state is of type T0.</param>
        /// <param name="mapper1">The mapper called when the state is of type T1.</param>
        /// <param name="mapperException">The mapper called when the state is an exception.</param>
        /// <returns>The result of the mapper.</returns>
        /// <exception cref="Exception">Raised when the state of the OneOf does not correspond to a field.</exception>
        public TRet Map<TRet>(Func<T0, TRet>? mapper0, Func<T1, TRet>? mapper1, Func<T2, TRet>? mapper2, Func<T3, TRet>? mapper3, Func<T4, TRet>? mapper4, Func<T5, TRet>? mapper5, Func<T6, TRet>? mapper6, Func<T7, TRet>? mapper7, Func<Exception, TRet>? mapperException)
        {
            // Unlike Switch, a null mapper for the held tag does not throw. It yields
            // default(TRet), which is null for reference types and zero for numbers. Only a tag
            // outside 0..8 throws.
            return Type switch
            {
                0 => mapper0 == null ? default! : mapper0(Value0!),
                1 => mapper1 == null ? default! : mapper1(Value1!),
                2 => mapper2 == null ? default! : mapper2(Value2!),
                3 => mapper3 == null ? default! : mapper3(Value3!),
                4 => mapper4 == null ? default! : mapper4(Value4!),
                5 => mapper5 == null ? default! : mapper5(Value5!),
                6 => mapper6 == null ? default! : mapper6(Value6!),
                7 => mapper7 == null ? default! : mapper7(Value7!),
                8 => mapperException == null ? default! : mapperException(Value8!),

                _ => throw new Exception("Invalid Type Id")
            };
        }
    }




}
