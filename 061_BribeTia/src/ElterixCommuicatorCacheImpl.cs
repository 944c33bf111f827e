/*
 * Wraps an ICache behind ICommuicatorCache and forwards lookups and prefix changes to it. The
 * static constructor builds one shared instance over a CORECacheSimple, created with 20 and a
 * one-item list that holds FindServiceSKUsOAGI's cache entity size method, and GetGlobal returns
 * that instance.
 */
using System;
using System.Collections.Generic;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Implementation;

internal class ElterixCommuicatorCacheImpl : ICommuicatorCache
{
    ICache cache;
    private static ElterixCommuicatorCacheImpl globalCommunicatorCache;

    static ElterixCommuicatorCacheImpl() {
    List<object> l0_cacheSize = new List<object>();
    l0_cacheSize.Add(FindServiceSKUsOAGI.GetCacheEntitySizeMethod());
    globalCommunicatorCache = new ElterixCommuicatorCacheImpl(new CORECacheSimple(20, l0_cacheSize));
    }

    public ElterixCommuicatorCacheImpl(ICache cache)
    {
    this.cache = cache;;
    }
    /// <summary>
    /// Null when the wrapped cache does not implement ICacheEx.
    /// </summary>
    public string LogPrefix => (cache as ICacheEx)?.LogPrefix;
    public virtual void ChangePrefix()
    {
    cache.ChangePrefix();
    }
    /// <summary>
    /// Passes keyConverter and valueResolver unchanged to the wrapped cache, which decides when the
    /// resolver is called.
    /// </summary>
    public virtual T GetValue<K, T>(K key, Func<K, string> keyConverter, Func<K, T> valueResolver) where T : class
    {
    return cache.GetValue<K, T>(key, keyConverter, valueResolver);
    }
    public static ElterixCommuicatorCacheImpl GetGlobal(){
    return globalCommunicatorCache;
    }
}
