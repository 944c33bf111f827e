/*
 * A caption and value pair of strings, with helpers that build arrays of them. Both fields are
 * plain strings and DestroyObject is empty, so Dispose only suppresses finalization.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class OptionalValue: IDisposable
    {
        protected string m_Caption;

        protected string m_Value;

        public OptionalValue()
        {
            m_Caption = null;
            m_Value = null;
        }

        private void DestroyObject()
        {
        }

        public string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                m_Caption = value;
            }
        }

        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }

        /// <summary>
        /// Sets both fields to the same string, the same way CreateArray(string[]) fills each
        /// element.
        /// </summary>
        public void SetCaptionAndValue(string value)
        {
            m_Value = value;
            m_Caption = value;
        }

        /// <summary>
        /// A null array gives null and an empty array gives an empty result. Each input string
        /// becomes both caption and value of one element, and null entries stay null. For example,
        /// {"A","B"} gives two objects whose caption and value are A and B.
        /// </summary>
        public static OptionalValue[] CreateArray(string[] values)
        {
            OptionalValue[] result;
            result = null;
            if (values != null)
            {
                OptionalValue[] array;
                array = new OptionalValue[values.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    OptionalValue optionalValue;
                    optionalValue = new OptionalValue();
                    optionalValue.m_Caption = values[i];
                    optionalValue.m_Value = values[i];
                    array[i] = optionalValue;
                }
                result = array;
            }
            return result;
        }

        /// <summary>
        /// A negative size returns null instead of throwing, and 0 gives an empty array. Otherwise
        /// every slot gets its own new OptionalValue with null caption and value, so no element of
        /// the array is null.
        /// </summary>
        public static OptionalValue[] CreateArray(int size)
        {
            OptionalValue[] result;
            result = null;
            if (size >= 0)
            {
                OptionalValue[] array;
                array = new OptionalValue[size];
                for (int i = 0; i < size; i++)
                {
                    OptionalValue optionalValue;
                    optionalValue = new OptionalValue();
                    array[i] = optionalValue;
                }
                result = array;
            }
            return result;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyObject();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
