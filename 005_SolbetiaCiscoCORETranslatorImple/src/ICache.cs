/*
 * Declares a cache contract whose lookup takes caller-supplied functions that turn a key into a
 * string and produce its value.
 */
using System;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    public interface ICache
    {
        void ChangePrefix();

        T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class;
    }

    public interface ICacheEx : ICache
    {
        string LogPrefix { get; }
    }
}
