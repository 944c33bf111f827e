/*
 * Reads and writes the labeling options of node, edge and connector labels through the input data,
 * each under a fixed option key. Getters pass the key to getValidEnumeration, or to
 * getOptionAsBoolean for the fixed flag. Enumeration setters first run a private check that throws
 * TSServiceException for values outside its accepted range, then call setValidEnumeration.
 * setAsCurrentOperation switches the service into labeling mode.
 */
namespace com.soldetro.service.layout
{
	using com.soldetro.drawing;

	public class TSLabelingInputTailor : TSGeneralOperationInputTailor
	{

 
		/// <summary>
		/// Reads the edge label association; setAssociation accepts 0 to 3.
		/// </summary>
		virtual public int getAssociation(TSEdgeLabel tsel)
		{
			return getValidEnumeration(tsel, "labeling:all:edgeLabel:association");
		}


		/// <summary>
		/// The key is chosen from the label's runtime type, and any label that is neither a node
		/// nor an edge label is read under the connector label key.
		/// </summary>
		virtual public bool getFixed(TSLabel tsl)
		{

			string optionLabel;

			if (tsl is TSNodeLabel)
			{

				optionLabel = "labeling:all:nodeLabel:fixed";

			}
			else if (tsl is TSEdgeLabel)
			{

				optionLabel = "labeling:all:edgeLabel:fixed";

			}
			else
			{

				optionLabel = "labeling:all:connectorLabel:fixed";

			}

			return getOptionAsBoolean(tsl, optionLabel);

		}

     
		/// <summary>
		/// Reads the node label location; setLocation accepts 0 to 5.
		/// </summary>
		virtual public int getLocation(TSNodeLabel tsnl)
		{
			return getValidEnumeration(tsnl, "labeling:all:nodeLabel:location");
		}


		/// <summary>
		/// Reads the connector label orientation; its setter accepts 0 to 2.
		/// </summary>
		virtual public int getOrientation(TSConnectorLabel tscl)
		{
			return getValidEnumeration(tscl, "labeling:all:connectorLabel:orientation");
		}


		/// <summary>
		/// Reads the node label orientation; its setter accepts only 0 or 1.
		/// </summary>
		virtual public int getOrientation(TSNodeLabel tsnl)
		{
			return getValidEnumeration(tsnl, "labeling:all:nodeLabel:orientation");
		}


		/// <summary>
		/// Reads the connector label region; its setter accepts 0 to 5.
		/// </summary>
		virtual public int getRegion(TSConnectorLabel tscl)
		{
			return getValidEnumeration(tscl, "labeling:all:connectorLabel:region");
		}


		virtual public int getRegion(TSEdgeLabel tsel)
		{
			return getValidEnumeration(tsel, "labeling:all:edgeLabel:region");
		}


		virtual public int getRegion(TSNodeLabel tsnl)
		{
			return getValidEnumeration(tsnl, "labeling:all:nodeLabel:region");
		}

		// ======================================================================
		// --- Public Set Methods ---

      
		virtual public void setFixed(TSLabel tsl, bool b)
		{

			// iB != 0 below turns this back into b, so the option receives b unchanged. The key
			// follows the same type rules as getFixed.
			int iB = b ? 1 : 0;

			string label;

			// Get the label of the option to set based on the type of label.

			if (tsl is TSNodeLabel)
			{

				label = "labeling:all:nodeLabel:fixed";

			}
			else if (tsl is TSEdgeLabel)
			{

				label = "labeling:all:edgeLabel:fixed";

			}
			else
			{

				label = "labeling:all:connectorLabel:fixed";

			}

			// Set the option.

			getInputData().setOption(tsl, label, iB != 0);

		}


		/// <summary>
		/// Because the check runs first, an out-of-range value throws code 35 and leaves the stored
		/// option as it was.
		/// </summary>
		virtual public void setAssociation(TSEdgeLabel tsel, int i)
		{

			// Validate.

			checkAssociation(i);

			setValidEnumeration(tsel, "labeling:all:edgeLabel:association", i);

		}


		virtual public void setRegion(TSEdgeLabel tsel, int i)
		{

			// Validate.

			checkRegion(i);

			setValidEnumeration(tsel, "labeling:all:edgeLabel:region", i);

		}

		// ======================================================================
		// --- Private Methods ---
		// --- "check" validate the parameters and throw exceptions if invalid.

		private void checkConnectorLabelOrientation(int i)
		{

			if (i != 0 && i != 1 && i != 2)
			{

				// Code 28 is shared with the node label orientation check.
				throw new TSServiceException(28, "Invalid connector label orientation specified!");

			}

		}


		private void checkConnectorLabelRegion(int i)
		{

			// Accepts 0 through 5. Code 34 is shared by all three region checks, so the code alone
			// does not tell which kind of label failed.
			if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4 && i != 5)
			{

				throw new TSServiceException(34, "Invalid connector label region specified!");

			}

		}


		private void checkAssociation(int i)
		{


			if (i != 0 && i != 1 && i != 2 && i != 3)
			{

				throw new TSServiceException(35, "Invalid edge label association specified!");

			}

		}


		private void checkRegion(int i)
		{


			if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4 && i != 5)
			{

				throw new TSServiceException(34, "Invalid edge label region specified!");

			}

		}


		private void checkLocation(int i)
		{


			// Accepts 0 through 5 and reports code 36.
			if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4 && i != 5)
			{

				throw new TSServiceException(36, "Invalid node label location specified!");

			}

		}


		private void checkNodeLabelOrientation(int i)
		{

			// Narrower than the connector check: only 0 and 1 pass.
			if (i != 0 && i != 1)
			{

				throw new TSServiceException(28, "Invalid node label orientation specified!");

			}

		}


		private void checkNodeLabelRegion(int i)
		{

			if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4 && i != 5)
			{

				throw new TSServiceException(34, "Invalid node label region specified!");

			}

		}

		// ======================================================================
		// --- Constructors ---

        public TSLabelingInputTailor(TSServiceInputData tssid)
            : base(tssid)
        {
        }


        /// <summary>
        /// Passes the graph manager through to the base tailor along with the input data.
        /// </summary>
        public TSLabelingInputTailor(TSServiceInputData tssid, TSDGraphManager tsdgm)
            : base(tssid, tsdgm)
        {
        }

		// ======================================================================
		// --- Inherited Methods ---

		public override void setAsCurrentOperation()
		{

			// Set the service to LABELING mode.

			setLayoutServiceOperation(1002);

		}

  
		/// <summary>
		/// Values 0 to 2 pass; any other value throws code 28 before anything is stored.
		/// </summary>
		virtual public void setOrientation(TSConnectorLabel tscl, int i)
		{

			// Validate.

			checkConnectorLabelOrientation(i);

			setValidEnumeration(tscl, "labeling:all:connectorLabel:orientation", i);

		}


		virtual public void setRegion(TSConnectorLabel tscl, int i)
		{

			// Validate.

			checkConnectorLabelRegion(i);

			setValidEnumeration(tscl, "labeling:all:connectorLabel:region", i);

		}


		virtual public void setOrientation(TSNodeLabel tsnl, int i)
		{

			// Validate.

			checkNodeLabelOrientation(i);

			setValidEnumeration(tsnl, "labeling:all:nodeLabel:orientation", i);

		}


		virtual public void setRegion(TSNodeLabel tsnl, int i)
		{

			// Validate.

			checkNodeLabelRegion(i);

			setValidEnumeration(tsnl, "labeling:all:nodeLabel:region", i);

		}


		virtual public void setLocation(TSNodeLabel tsnl, int i)
		{

			// Validate.

			checkLocation(i);

			setValidEnumeration(tsnl, "labeling:all:nodeLabel:location", i);

		}

	}
}
