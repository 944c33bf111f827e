using System;

namespace NDEngine.General.Ranges
{
    /// <summary>
    /// ip range instances
    /// </summary>
    public interface IIpAddressRange
    {
        /// <summary>
        ///  Goes to first node as current 
        /// </summary>
        void MoveFirst();

        /// <summary>
        /// Goes to next node, false if there is no next node
        /// in which case Current is null
        /// </summary>
        /// <returns></returns>
        Boolean MoveNext();

        /// <summary>
        /// Check if the current pointing node is the First node
        /// </summary>
        /// <returns>true if the current node is first else false</returns>
        Boolean IsFirst();
        
        Boolean IsEndOfRange();

        /// <summary>
        /// gets the current node in string format
        /// </summary>
        /// <returns>cuurent string of form x.y.z.w</returns>
        String GetCurrentAddress();

        int GetSize();

        /// <summary>
        /// Does this range include this ip
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        Boolean IsCovered(String ip);
    }
}
