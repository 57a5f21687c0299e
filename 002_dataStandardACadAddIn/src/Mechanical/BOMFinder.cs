/*
 * Reports whether the open AutoCAD session holds any bill-of-materials tables by walking
 * late-bound COM objects from the application to a symbol manager, its BOM manager and its table
 * collection, and answering false at the first step that throws, returns null or finds no tables.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using System.Reflection;
using log4net;

namespace dataStandard.ACadAddIn.Mechanical
{
    class BOMFinder : IHasBOM
    {
        private static readonly log4net.ILog log
       = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public bool HasBOM()
        {

            // Using dynamic means each member below is resolved only at run time, so the code
            // needs no compile-time reference to the mechanical type library.
            dynamic oAcadApp = Application.AcadApplication;

            dynamic oMcadSymbolBbMgr;
            
            try
            {
                // Any exception here counts as a product without mechanical support and ends the
                // check with false.
                oMcadSymbolBbMgr = oAcadApp.GetInterfaceObject("SymBBAuto.McadSymbolBBMgr");
            }
            catch (Exception e)
            {
                log.Debug("Non Mechanical Flavor. _HasBOM system property will be set to false." + e);
                return false;
            }

            if (oMcadSymbolBbMgr == null)
            {
                log.Debug("mcadSymbolBbMgr is null. _HasBOM system property will be set to false.");               
                return false;
            }

            dynamic oBomMgr = oMcadSymbolBbMgr.BOMMgr;

            if (oBomMgr == null)
            {
                log.Debug("mcadBomMgr is null. _HasBOM system property will be set to false.");
                return false;
            }

            dynamic oBoms = oBomMgr.GetAllBOMTables();

            if (oBoms == null)
            {
                log.Debug("mcadBoms is null. _HasBOM system property will be set to false.");
                return false;
            }

            // A Count of zero means no tables, so the answer is false.
            if (oBoms.Count < 1)
            {
                log.Debug("Bom count is 0. _HasBOM system property will be set to false.");               
                return false;
            }

            return true;

        }

    }

   
}
