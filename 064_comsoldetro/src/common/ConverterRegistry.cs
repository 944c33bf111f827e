/*
 * Finds and applies converters keyed by a (source class, target class) pair, kept in a nested map
 * from source to (target to converter) on a shared instance that is created the first time it is
 * needed. Convert returns the value unchanged when it is already an instance of the target type,
 * caching that answer for each pair, and otherwise asks FindConverter. FindConverter walks up the
 * superclass chains of both types. The constructor registers the default converters in both
 * directions, so a single converter object handles both ways of a pair. Blob values are looked up
 * under the Blob interface, and list-related pairs with no converter fall back to the Object→List
 * converter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    public class ConverterRegistry : java.lang.Object
    {
        public static object Convert(object value, global::java.lang.Class targetType)
        {
            // Passing no locale means the converter receives a null locale, not the default one.
            return Convert(value, targetType, (global::java.util.Locale)null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConverterRegistry() : this(32)
        {
        }

        /// <summary>
        /// Both maps start with the given capacity, and the defaults are registered at once, so
        /// every instance starts with the built-in pairs.
        /// </summary>
        public ConverterRegistry(int initialCapacity)
        {
            converters = new com.soldetro.util.TSHashMap(initialCapacity);
            assignableCache = new com.soldetro.util.TSHashMap(initialCapacity);
            RegisterDefaultConverters();
        }

        /// <summary>
        /// Created on the first call and reused afterwards. The static Convert methods always go
        /// through this instance, never through other instances.
        /// </summary>
        public static com.soldetro.common.ConverterRegistry GetInstance()
        {
            if (instance == null)
            {
                instance = new com.soldetro.common.ConverterRegistry();
            }
            return instance;
        }

        /// <summary>
        /// A null type or converter makes the call do nothing. An existing converter for the same
        /// pair is replaced, and an inner map is created the first time a source type is
        /// registered.
        /// </summary>
        public virtual void RegisterConverter(global::java.lang.Class sourceType, global::java.lang.Class targetType, com.soldetro.common.IMessageFormatter converter)
        {
            if (sourceType != null && targetType != null && converter != null)
            {
                java.util.Map targets = (java.util.Map)converters.get(sourceType);
                if (targets == null)
                {
                    targets = new com.soldetro.util.TSHashMap();
                    converters.put(sourceType, targets);
                }
                targets.put(targetType, converter);
            }
        }

        /// <summary>
        /// A null value or null target type gives null. Otherwise the value is returned as is when
        /// it is an instance of the target, or it is converted by the converter found for the pair,
        /// using the three-argument Format when argument is not null.
        /// </summary>
        public static object Convert(object value, global::java.lang.Class targetType, object argument, global::java.util.Locale locale)
        {
            object result;
            if (value != null && targetType != null)
            {
                global::java.lang.Class sourceType = global::ikvm.runtime.Util.getClassFromObject(value);
                // The cache maps each source class to a map from target class to Boolean, so
                // isAssignableFrom runs only once for each pair.
                java.util.Map assignable = (java.util.Map)com.soldetro.common.ConverterRegistry.GetInstance().assignableCache.get(sourceType);
                if (assignable == null)
                {
                    assignable = new com.soldetro.util.TSHashMap();
                    com.soldetro.common.ConverterRegistry.GetInstance().assignableCache.put(sourceType, assignable);
                }
                java.lang.Boolean isAssignable = (java.lang.Boolean)assignable.get(targetType);
                if (isAssignable == null)
                {
                    if (targetType.isAssignableFrom(sourceType))
                    {
                        isAssignable = java.lang.Boolean.TRUE;
                    }
                    else
                    {
                        isAssignable = java.lang.Boolean.FALSE;
                    }
                    assignable.put(targetType, isAssignable);
                }
                if (isAssignable.booleanValue())
                {
                    result = value;
                }
                else
                {
                    com.soldetro.common.ConverterRegistry registry = com.soldetro.common.ConverterRegistry.GetInstance();
                    // Blob values are usually concrete driver classes whose superclass chain never
                    // reaches the Blob interface, so the lookup is keyed on Blob itself.
                    if (value is global::java.sql.Blob)
                    {
                        sourceType = ClassLiteral<global::java.sql.Blob>.Value;
                    }
                    com.soldetro.common.IMessageFormatter converter = registry.FindConverter(sourceType, targetType);
                    if (converter == null)
                    {
                        // If either side is a List, the Object→List converter is used. For
                        // example, converting an Integer to List gets it wrapped in a one-element
                        // list. Any other missing pair throws ClassPairException naming both
                        // classes.
                        if (ClassLiteral<java.util.List>.Value.isAssignableFrom(sourceType) || ClassLiteral<java.util.List>.Value.isAssignableFrom(targetType))
                        {
                            converter = registry.FindConverter(ClassLiteral<java.lang.Object>.Value, ClassLiteral<java.util.List>.Value);
                        }
                        else
                        {
                            string message = "Converter is missing from " + sourceType.getName() + " class to " + targetType.getName() + " class";
                            throw new com.soldetro.common.ClassPairException(sourceType, targetType, message);
                        }
                    }
                    if (argument != null)
                    {
                        return converter.Format(value, argument, locale);
                    }
                    return converter.Format(value, locale);
                }
            }
            else
            {
                result = null;
            }
            return result;
        }
        public static object Convert(object value, global::java.lang.Class targetType, global::java.util.Locale locale)
        {
            return Convert(value, targetType, (object)null, locale);
        }
        /// <summary>
        /// Each pair is registered in both directions, so one object (for example IntegerConverter
        /// for String↔Integer) must convert both ways. Object→List is the only one-way entry. The
        /// method is virtual and runs from the constructor.
        /// </summary>
        public virtual void RegisterDefaultConverters()
        {
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Double>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.DoubleToBigDecimalConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Double>.Value, ClassLiteral<java.lang.Float>.Value, new com.soldetro.common.DoubleToFloatConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Double>.Value, ClassLiteral<java.lang.Integer>.Value, new com.soldetro.common.NumberConverter2());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Double>.Value, ClassLiteral<java.lang.Long>.Value, new com.soldetro.common.DoubleLongConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Double>.Value, ClassLiteral<java.lang.Short>.Value, new com.soldetro.common.DoubleShortConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Float>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.FloatConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Float>.Value, ClassLiteral<java.lang.Short>.Value, new com.soldetro.common.FloatShortConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Integer>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.IntegerBigDecimalConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Integer>.Value, ClassLiteral<java.lang.Float>.Value, new com.soldetro.common.NumberConverter3());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Integer>.Value, ClassLiteral<java.lang.Long>.Value, new com.soldetro.common.IntegerLongConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Integer>.Value, ClassLiteral<java.lang.Short>.Value, new com.soldetro.common.ShortIntegerConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Long>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.LongBigDecimalConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Long>.Value, ClassLiteral<java.lang.Float>.Value, new com.soldetro.common.NumberConverter4());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Long>.Value, ClassLiteral<java.lang.Short>.Value, new com.soldetro.common.ShortConverter2());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.Short>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.ShortBigDecimalConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.math.BigDecimal>.Value, new com.soldetro.common.BigDecimalConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Boolean>.Value, new com.soldetro.common.BooleanConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Double>.Value, new com.soldetro.common.NumberFormatConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Float>.Value, new com.soldetro.common.FloatStringConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Integer>.Value, new com.soldetro.common.IntegerConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.util.Date>.Value, new com.soldetro.common.StringToDateConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Long>.Value, new com.soldetro.common.LongFormatConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.lang.Short>.Value, new com.soldetro.common.ShortConverter());
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.util.List>.Value, new com.soldetro.common.StringListConverter(" "));
            RegisterBidirectionalConverter(ClassLiteral<java.lang.String>.Value, ClassLiteral<java.util.AbstractList>.Value, new com.soldetro.common.StringListConverter(" "));
            RegisterConverter(ClassLiteral<java.lang.Object>.Value, ClassLiteral<java.util.List>.Value, new com.soldetro.common.FirstItemConverter());
        }
        /// <summary>
        /// The outer loop walks the target class and then its superclasses, and for each one the
        /// inner loop tries the source class and then its superclasses. Example: Timestamp→String
        /// finds no map for Timestamp, moves to its superclass Date, and finds the Date↔String
        /// converter there.
        /// </summary>
        public virtual com.soldetro.common.IMessageFormatter FindConverter(global::java.lang.Class sourceType, global::java.lang.Class targetType)
        {
            com.soldetro.common.IMessageFormatter converter = null;
            global::java.lang.Class target = targetType;
            global::java.lang.Class source = null;
            while (true)
            {
                if (target == null || converter != null)
                {
                    break;
                }
                source = sourceType;
                while (true)
                {
                    if (source == null || converter != null)
                    {
                        break;
                    }
                    java.util.Map targets = (java.util.Map)converters.get(source);
                    if (targets != null)
                    {
                        converter = (com.soldetro.common.IMessageFormatter)targets.get(target);
                    }
                    if (converter == null)
                    {
                        source = source.getSuperclass();
                    }
                }
                if (converter == null)
                {
                    target = target.getSuperclass();
                }
            }
            if (converter != null)
            {
                // When the match came from a superclass on either side, the matched pair (source,
                // target) is registered again in both directions.
                if (source != sourceType || target != (object)targetType)
                {
                    RegisterBidirectionalConverter(source, target, converter);
                }
            }
            return converter;
        }
        public virtual void RegisterBidirectionalConverter(global::java.lang.Class sourceType, global::java.lang.Class targetType, com.soldetro.common.IMessageFormatter converter)
        {
            RegisterConverter(sourceType, targetType, converter);
            RegisterConverter(targetType, sourceType, converter);
        }
        /// <summary>
        /// Removes only the given direction. A source whose inner map becomes empty is dropped, so
        /// converters holds only sources with at least one target. The assignability cache is not
        /// affected.
        /// </summary>
        public virtual void UnregisterConverter(global::java.lang.Class sourceType, global::java.lang.Class targetType)
        {
            if (sourceType != null && targetType != null)
            {
                java.util.Map targets = (java.util.Map)converters.get(sourceType);
                if (targets != null)
                {
                    targets.remove(targetType);
                    if (targets.isEmpty())
                    {
                        converters.remove(sourceType);
                    }
                }
            }
        }

        public static object Convert(object value, global::java.lang.Class targetType, object argument)
        {
            // This overload uses the default locale, unlike the two-argument overload, which
            // passes null.
            return Convert(value, targetType, argument, global::java.util.Locale.getDefault());
        }

        /// <summary>
        /// Source class to (target class to converter).
        /// </summary>
        private java.util.Map converters;
        /// <summary>
        /// Source class to (target class to Boolean isAssignableFrom result). It is read and
        /// written only on the shared instance in Convert.
        /// </summary>
        private java.util.Map assignableCache;
        private static com.soldetro.common.ConverterRegistry instance;
    }
}
