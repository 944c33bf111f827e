using global::System;
using global::System.Runtime.InteropServices;
using static global::Module1;

namespace DxAPI;

/// <summary>
/// The host's revision-control side of Application: its connection settings for the revision-control
/// server, opening stored revisions of the project in advisor windows, and the assignment dialog's
/// notice that it is open (OnAssignmentDialogClosed gives the other).
/// </summary>
public partial class Application
{
	/// <summary>The host's connection settings for the revision-control server; null before the host has started.</summary>
	public SxProxyParamClr SxProxyParam
	{
		get
		{
			int timeout;
			return SxProxyParam_Get(out timeout) ? new SxProxyParamClr(timeout) : null;
		}
	}

	/// <summary>Tells the host the assignment dialog (its window handle) is open.</summary>
	public void OnAssignmentDialogOpened(IntPtr hWnd)
	{
		SetAssignmentDialogWnd(unchecked((int)hWnd.ToInt64()));
	}

	/// <summary>
	/// Opens the revision of each parameter given in an advisor window, both side by side when two are
	/// given; a null parameter opens nothing. False, with the host's message, when none can be opened.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool OpenAdvisor(SxAdvisorInvokeParam param1, SxAdvisorInvokeParam param2, string sessionID, [MarshalAs(UnmanagedType.U1)] bool bReadOnly, ref string strErrorMsg)
	{
		string error;
		bool result = CMainFrame_OpenAdvisor(param1?.m_RevisionID, (int)(param1?.m_Step ?? DCStep.AS_DESIGNED),
			param2?.m_RevisionID, (int)(param2?.m_Step ?? DCStep.AS_DESIGNED), sessionID, bReadOnly, out error);
		strErrorMsg = error ?? string.Empty;
		return result;
	}
}

/// <summary>The host's connection settings for the revision-control server, as the managed side reads them.</summary>
public class SxProxyParamClr
{
	public SxProxyParamClr(int timeout)
	{
		Timeout = timeout;
	}

	/// <summary>How long a call to the server may take, in milliseconds.</summary>
	public int Timeout { get; }
}

/// <summary>A stored revision of the project to open in an advisor, and the design step to open it at.</summary>
public class SxAdvisorInvokeParam
{
	public string m_RevisionID;

	public DCStep m_Step = DCStep.AS_DESIGNED;
}
