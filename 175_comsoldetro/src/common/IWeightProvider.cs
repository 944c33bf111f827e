/*
 * Declares a provider that returns two doubles for any object, a weight and a penalty.
 */
using System;

using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.drawing;
using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
public interface IWeightProvider
{
    double GetWeight(Object obj);

    double GetPenalty(Object obj); 
}

}
