// Stand-in for the PDM desktop client's ownership dialogs: a workgroup in a list.
using Autodesk.Connectivity.WebServices;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class WorkgroupObject
    {
        public WorkgroupObject(Wkgrp workgroup)
        {
            Workgroup = workgroup;
        }

        public Wkgrp Workgroup { get; private set; }

        public override string ToString()
        {
            return Workgroup.Name;
        }
    }
}
