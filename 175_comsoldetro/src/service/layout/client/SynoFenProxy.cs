/*
 * Client proxy for the layout service. Before each request is passed to the base proxy's run, it
 * checks the licenses the request needs. run first calls checkLicenses, which throws on any
 * missing license. It then brackets the base run with events on the graph manager's event manager:
 * start, success, and a failure event that depends on the error code. preloadLayoutClasses runs a
 * tiny graph through four layout styles once per process, guarded by the static PreloadPending
 * flag. Two more methods report the licensed styles and operations as comma-terminated lists of
 * codes.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.drawing.events;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.licensing;
using com.soldetro.service;
using com.soldetro.service.client;
using com.soldetro.util;
using com.soldetro.util.events;
using com.soldetro.util.option;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

#pragma warning disable 1591

namespace com.soldetro.service.layout.client
{
	[SourceFile(null)]
	public class SynoFenProxy : TSServiceProxy
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenProxy() : this("direct", null) {}

		/// <summary>
		/// Set to true by the static constructor and cleared by preloadLayoutClasses after its
		/// single pass. Because it is static, the preload happens at most once across all proxy
		/// instances, not once per instance.
		/// </summary>
		internal static bool PreloadPending;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		public SynoFenProxy(string type, string name) : base(SynoFenServiceName.TYPE, type, name) {}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		private bool checkLicenses(TSServiceInputData inputData)
		{
			// A null request fails with error code 1 before any option is read.
			if (inputData == null)
			{
				throw new TSServiceException(1);
			}

			PrinoVanManager graphManager = (PrinoVanManager) inputData.getValue(null, "all:all:none:graphManager");
			TSLicenseCheckResult result = new TSLicenseCheckResult();
			SynoFenServiceHelper helper = new SynoFenServiceHelper();
			int operation = helper.getOptionAsInteger(inputData, null, "all:all:none:operation");

			// The layout operation needs three kinds of check in turn: incremental or global
			// layout, depending on the incrementalLayout option of the manager; the style of every
			// graph; and, in some cases, constrained layout.
			if (operation == 1000)
			{
				if (inputData.getValueAsBoolean(graphManager, "layout:all:graphManager:incrementalLayout"))
				{
					TSILicenseManager.checkLicense(TSInternalFeatures.INCREMENTAL_LAYOUT, result);
				}
				else
				{
					TSILicenseManager.checkLicense(TSInternalFeatures.GLOBAL_LAYOUT, result);
				}

				if (!result.isValid())
				{
					throw new TSServiceException(4, result.getMessage());
				}

				// Every graph in the manager is checked, and the first graph whose style is not
				// licensed ends the request with error code 4.
				for (java.util.Iterator iterator = graphManager.graphs().iterator(); iterator.hasNext(); )
				{
					TSDGraph graph = (TSDGraph) iterator.next();
					TSGeneralLayoutInputTailor tailor = new TSGeneralLayoutInputTailor(inputData, graph);
					int layoutStyle = tailor.getLayoutStyle();

					if (layoutStyle == 4)
					{
						TSILicenseManager.checkLicense(TSInternalFeatures.CIRCULAR_LAYOUT, result);
					}
					else if (layoutStyle == 1)
					{
						TSILicenseManager.checkLicense(TSInternalFeatures.HIERARCHICAL_LAYOUT, result);
					}
					else if (layoutStyle == 2)
					{
						TSILicenseManager.checkLicense(TSInternalFeatures.ORTHOGONAL_LAYOUT, result);
					}
					else if (layoutStyle == 3)
					{
						TSILicenseManager.checkLicense(TSInternalFeatures.SYMMETRIC_LAYOUT, result);
					}
					else
					{
						// Styles other than 1 to 4 have no license of their own here. The result
						// is replaced with a fresh object, so no style license is checked for that
						// graph.
						result = new TSLicenseCheckResult();
					}

					if (!result.isValid())
					{
						throw new TSServiceException(4, result.getMessage());
					}
				}

				// A missing constrained-layout license is not an error in itself. It only fails
				// the request when the manager's constraint manager holds at least one
				// SynoFenConstraint; other constraint types are allowed without it.
				TSILicenseManager.checkLicense(TSInternalFeatures.CONSTRAINED_LAYOUT, result);

				if (!result.isValid())
				{
					object constraintManager = inputData.getValue(graphManager, "all:all:graphManager:constraintManager");

					if (constraintManager is SynoFenConstraintManager)
					{
						for (java.util.Iterator iterator = ((SynoFenConstraintManager) constraintManager).getConstraints().iterator(); iterator.hasNext(); )
						{
							TSConstraint constraint = (TSConstraint) iterator.next();

							if (constraint is SynoFenConstraint)
							{
								throw new TSServiceException(4, result.getMessage());
							}
						}
					}
				}
			}
			else if (operation == 1002)
			{
				TSILicenseManager.checkLicense(TSInternalFeatures.LABEL_LAYOUT, result);

				if (!result.isValid())
				{
					throw new TSServiceException(4, result.getMessage());
				}
			}
			else if (operation == 1001)
			{
				TSILicenseManager.checkLicense(TSInternalFeatures.EDGE_ROUTING_LAYOUT, result);

				if (!result.isValid())
				{
					throw new TSServiceException(4, result.getMessage());
				}
			}

			// Reached only when no check threw, so this method either returns true or throws. Any
			// operation other than 1000, 1001 or 1002 passes with no license check.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.service.TSServiceException" })]
		public override void run(TSServiceInputData inputData, TSServiceOutputData outputData)
		{
			if (checkLicenses(inputData))
			{
				// A missing output object fails with error code 3. This check happens only after
				// the license checks have passed.
				if (outputData == null)
				{
					throw new TSServiceException(3);
				}

				PrinoVanManager graphManager = (PrinoVanManager) inputData.getValue(null, "all:all:none:graphManager");

				// With no graph manager in the request, nothing is run and no event is fired.
				if (graphManager != null)
				{
					com.soldetro.graph.events.TSEventManager eventManager = graphManager.getEventManager();
					SynoFenEventData eventData = new SynoFenEventData(graphManager, inputData, outputData);

					if (eventManager != null)
					{
						// Event 1 is fired before the service runs and outside the try block, so
						// an exception thrown while handling it skips the failure events.
						eventManager.fireEvent(new SynoFenEvent(1L, eventData));
					}

					try
					{
						base.run(inputData, outputData);

						if (eventManager != null)
						{
							eventManager.fireEvent(new SynoFenEvent(2L, eventData));
						}
					}
					catch (TSServiceException exception)
					{
						if (eventManager != null)
						{
							eventData.setErrorCode(exception.getErrorCode());

							// Error code 5 is reported with event 32 and every other code with
							// event 16. The code is also stored on the event data before the event
							// is fired. The bare throw then passes the same exception on to the
							// caller.
							if (exception.getErrorCode() == 5)
							{
								eventManager.fireEvent(new SynoFenEvent(32L, eventData));
							}
							else
							{
								eventManager.fireEvent(new SynoFenEvent(16L, eventData));
							}
						}

						throw;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void preloadLayoutClasses()
		{
			if (PreloadPending)
			{
				// Builds the smallest useful input: one node with an edge from that node back to
				// itself, on the anchor graph of a new manager.
				TSDGraphManager graphManager = new TSDGraphManager();
				TSDGraph graph = graphManager.getAnchorGraph();
				TSDNode node = (TSDNode) graph.addNode();
				graphManager.addEdge(node, node);

				TSServiceInputData inputData = new TSServiceInputData();
				SynoFenInputTailor tailor = new SynoFenInputTailor(inputData);
				tailor.setGraphManager(graphManager);
				tailor.setAsCurrentOperation();

				TSServiceOutputData outputData = new TSServiceOutputData();
				// Styles hierarchical, circular, symmetric and orthogonal, in that order, are each
				// set on the graph and run once.
				int[] layoutStyles = new int[] { 1, 4, 3, 2 };

				for (int i = 0; i < layoutStyles.Length; i++)
				{
					inputData.setOption(graph, "layout:all:graph:layoutStyle", layoutStyles[i]);

					try
					{
						run(inputData, outputData);
					}
					catch (TSServiceException)
					{
					}
				}

				// Cleared even if every run failed, so later calls return at once.
				PreloadPending = false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAvailableStyles()
		{
			// Lists each licensed style code followed by a comma, in the order circular (4),
			// hierarchical (1), orthogonal (2), symmetric (3). With only circular and orthogonal
			// licensed the result is "4,2,", and with none it is an empty string.
			StringBuffer styles = new StringBuffer(128);

			if (TSILicenseManager.checkLicense(TSInternalFeatures.CIRCULAR_LAYOUT))
			{
				styles.append(4);
				styles.append(',');
			}

			if (TSILicenseManager.checkLicense(TSInternalFeatures.HIERARCHICAL_LAYOUT))
			{
				styles.append(1);
				styles.append(',');
			}

			if (TSILicenseManager.checkLicense(TSInternalFeatures.ORTHOGONAL_LAYOUT))
			{
				styles.append(2);
				styles.append(',');
			}

			if (TSILicenseManager.checkLicense(TSInternalFeatures.SYMMETRIC_LAYOUT))
			{
				styles.append(3);
				styles.append(',');
			}

			return styles.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getAvailableOperations()
		{
			StringBuffer operations = new StringBuffer(128);

			// The layout operation (1000) is listed if either the global or the incremental layout
			// license is present. With every license present the result is "1000,1001,1002,".
			if (TSILicenseManager.checkLicense(TSInternalFeatures.GLOBAL_LAYOUT) || TSILicenseManager.checkLicense(TSInternalFeatures.INCREMENTAL_LAYOUT))
			{
				operations.append(1000);
				operations.append(',');
			}

			if (TSILicenseManager.checkLicense(TSInternalFeatures.EDGE_ROUTING_LAYOUT))
			{
				operations.append(1001);
				operations.append(',');
			}

			if (TSILicenseManager.checkLicense(TSInternalFeatures.LABEL_LAYOUT))
			{
				operations.append(1002);
				operations.append(',');
			}

			return operations.toString();
		}
		
		/// <summary>
		/// Sets PreloadPending before any instance exists, so the first call to
		/// preloadLayoutClasses on any proxy does the preload.
		/// </summary>
		static SynoFenProxy() {
			PreloadPending = true;
		}
	}
}
