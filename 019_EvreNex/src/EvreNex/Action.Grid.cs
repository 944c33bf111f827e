namespace ElterixAPI
{
    using System;

    public partial class Action
    {
        /// <summary>
        /// The option's value in a column of the options table: the value of the column's field for
        /// the option's library item, or null when the item has none.
        /// </summary>
        public unsafe string GetColumnValue(IDevice column)
        {
            if (m_pAction == null || column == null)
            {
                return null;
            }
            string value = Module1.ELTERIXAction_GetColumnValue(m_pAction, column.GetElterixDevice());
            GC.KeepAlive(this);
            GC.KeepAlive(column);
            return value;
        }
    }
}
