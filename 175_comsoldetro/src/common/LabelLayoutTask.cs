/*
 * Lays out labels in two passes: a LabelPlacer runs on the input options and yields a per-label
 * cache, then a LabelListMap built from the same options and filled from that cache is given to
 * LabelPlacer2, whose result becomes the task's output.
 */
using System;
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
	public class LabelLayoutTask : GraphBoundElement
	{
		public LabelLayoutTask()
		{
			GC.KeepAlive(this);
		}

		protected internal override void Execute()
		{
			// The input must be a LayoutOptions5; any other type makes this cast throw.
			LayoutOptions5 options = (LayoutOptions5)this.GetInput();
			LabelPlacer placer = new LabelPlacer();
			((AlgorithmBase)placer).Initialize((GraphObjectBase)options);
			placer.RunStep();
			LabelListCache labelCache = (LabelListCache)placer.GetOutput();
			LabelPlacer2 secondPlacer = new LabelPlacer2();
			LabelListMap labelMap = new LabelListMap();
			((GraphReference)labelMap).SetGraph(options.Graph());
			labelMap.SetItems(options.Items());
			((LabelStore)labelMap).SetEnabled(options.IsEnabled());
			labelMap.SetLabels(options.GetLabels());
			labelMap.SetEnabled2(options.Enabled());
			((LabelStore)labelMap).CopyLabelStates((LabelStore)options, options.Items());
			labelMap.SetScale(options.GetScale());
			labelMap.SetVerbose(options.Verbose());
			((LabelStore)labelMap).SetVisible(options.IsVisible());
			// Each item is cast to TSLabel; its first-pass result is looked up in the cache and
			// stored under the same label for the second pass.
			Iterator iterator = options.Items().iterator();
			while (iterator.hasNext())
			{
				TSLabel tslabel = (TSLabel)iterator.next();
				labelMap.Put(tslabel, labelCache.Get(tslabel));
			}
			((AlgorithmBase)secondPlacer).Initialize((GraphObjectBase)labelMap);
			secondPlacer.RunStep();
			this.SetOutput(secondPlacer.GetOutput());
		}
	}
}
