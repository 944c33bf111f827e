/*
 * Traverses a tree described by two delegates, one saying whether a node has children and one
 * returning them, so any node type can be walked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class GenericHelper
    {
        public static IEnumerable<T> GetDescendantsWithRoot<T>(this T component, Func<T, bool> hasChildren,
    Func<T, IEnumerable<T>> getChildren)
        {
            // Union puts the root first and drops repeated items by default equality.
            return new[] { component }.Union(
                GetDescendants<T>(component, hasChildren, getChildren)
            );
        }

        public static IEnumerable<T> GetDescendants<T>(T component, Func<T, bool> hasChildren,
            Func<T, IEnumerable<T>> getChildren)
        {
            var stack = new Stack<T>();

            while (true)
            {
                if (hasChildren(component))
                {
                    // Children are pushed in order and popped last-first, so children A, B yield B
                    // and its whole subtree before A; the starting node itself is never yielded
                    // here.
                    foreach (var child in getChildren(component))
                        stack.Push(child);
                }

                if (stack.Count == 0)
                    break;

                component = stack.Pop();

                yield return component;
            }
        }


    }
}
