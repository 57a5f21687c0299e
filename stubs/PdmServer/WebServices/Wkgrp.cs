// Stand-in for the PDM server's web-service data type: a workgroup (a site that can own entities).
namespace Autodesk.Connectivity.WebServices
{
    public class Wkgrp
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
