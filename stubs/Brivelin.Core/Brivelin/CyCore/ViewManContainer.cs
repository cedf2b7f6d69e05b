// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>A document's view managers, found by id.</summary>
    public class ViewManContainer : IEnumerable<ViewMan>
    {
        private readonly List<ViewMan> m_viewMans;

        public ViewManContainer(List<ViewMan> viewMans)
        {
            m_viewMans = viewMans;
        }

        /// <summary>The view manager of the id, or null.</summary>
        public ViewMan this[Guid viewManGuid]
        {
            get { return m_viewMans.Find(viewMan => viewMan.ViewManGuid == viewManGuid); }
        }

        public IEnumerator<ViewMan> GetEnumerator()
        {
            return m_viewMans.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
