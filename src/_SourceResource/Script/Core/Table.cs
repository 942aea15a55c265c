/*
 * Lookups over one static array of rows per row type T; GetProperty returns the first row with
 * that ID or Name, or null if none.
 */
using System;

namespace Shared.Table
{
    public class Table<T> where T : BaseProperty
    {
        private static T[] m_dataList;

        /// <summary>
        /// An instance property over the static array, so setting it through any Table&lt;T&gt;
        /// object sets the rows for every lookup of that T.
        /// </summary>
        public T[] DataList
        {
            get { return m_dataList; }
            set { m_dataList = value; }
        }

        public static T GetProperty(int id)
        {
            return Array.Find(m_dataList, (rhs) => rhs.ID == id);
        }

        public static T GetProperty(string name)
        {
            return Array.Find(m_dataList, (rhs) => rhs.Name == name);
        }
    }
}
