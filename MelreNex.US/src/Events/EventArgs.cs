/*
 * Wraps one value of type T as event arguments with value equality: instances are equal when their
 * values are equal under T's default comparer, which also supplies the hash code, so equal
 * instances hash alike.
 */
using System;
using System.Collections.Generic;

namespace MelreNex.US.Events
{
    public class EventArgs<T> : EventArgs, IEquatable<EventArgs<T>>
    {
        public T Value { get; }

        public EventArgs(T value)
        {
            Value = value;
        }

        public bool Equals(EventArgs<T> other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return ReferenceEquals(this, other) || EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact runtime-type check guards the cast and keeps subclass instances from
            // equaling base ones.
            return obj.GetType() == GetType() && Equals((EventArgs<T>)obj);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(Value);
        }

        public static bool operator ==(EventArgs<T> left, EventArgs<T> right)
        {
            // Static object.Equals settles null operands first, so neither operator throws on
            // null.
            return Equals(left, right);
        }

        public static bool operator !=(EventArgs<T> left, EventArgs<T> right)
        {
            return !Equals(left, right);
        }
    }
}
