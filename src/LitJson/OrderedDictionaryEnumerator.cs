/*
 * Adapts a generic enumerator of string-to-JsonData pairs to the non-generic IDictionaryEnumerator
 * interface. MoveNext and Reset are forwarded, and Entry, Key and Value each read the wrapped
 * enumerator's current pair.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
    {
        /// <summary>
        /// Supplied by the caller; this class only advances and reads it, and never disposes it.
        /// </summary>
        IEnumerator<KeyValuePair<string, JsonData>>
			list_enumerator;

        /// <summary>
        /// Returns a boxed DictionaryEntry, which is what non-generic dictionary loops expect each
        /// item to be.
        /// </summary>
        public object Current
        {
            get
            {
                return Entry;
            }
        }

        public DictionaryEntry Entry
        {
            get
            {
                KeyValuePair<string, JsonData> curr =
                    list_enumerator.Current;
                // A fresh entry is built on every read from the pair at the current position.
                return new DictionaryEntry(curr.Key, curr.Value);
            }
        }

        public object Key
        {
            get
            {
                return list_enumerator.Current.Key;
            }
        }

        public object Value
        {
            get
            {
                return list_enumerator.Current.Value;
            }
        }


        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }


        public bool MoveNext()
        {
            return list_enumerator.MoveNext();
        }

        public void Reset()
        {
            list_enumerator.Reset();
        }
    }
}
