using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using dataStandard.ACadAddIn.AutoCadHelpers;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.EventHandlers;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.ACadAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;

[assembly: CommandClass(typeof(dataStandard.ACadAddIn.Main.MyViewCommands))]

namespace dataStandard.ACadAddIn.Main
{
    /// <summary>
    /// The add-in's commands. SAVE and QSAVE stand in for the program's own while those are
    /// undefined.
    /// </summary>
    public class MyViewCommands
    {
        [CommandMethod("SAVE")]
        public void Save()
        {
            SaveWithDialog();
        }

        [CommandMethod("QSAVE")]
        public void QSave()
        {
            SaveWithDialog();
        }

        [CommandMethod("DSEDIT")]
        public void Edit()
        {
            new MyViewEditCaller(new MyViewDialog(), TitleBlocks(), UILocalizationBuilder.Instance.UIlocalization)
                .Execute(Application.DocumentManager.MdiActiveDocument);
        }

        [CommandMethod("DSCOPY")]
        public void Copy()
        {
            var document = Application.DocumentManager.MdiActiveDocument;
            new MyViewCopyCaller(new MyViewDialog(), TitleBlocks(), UILocalizationBuilder.Instance.UIlocalization, document.Name)
                .Execute(document);
        }

        /// <summary>
        /// A named drawing is then saved by the program's QSAVE, a new one by the dialog's SaveAs.
        /// A new drawing is checked in afterwards, unless the settings turn that off or the vault's
        /// check-in itself asked for the save.
        /// </summary>
        private static void SaveWithDialog()
        {
            var document = Application.DocumentManager.MdiActiveDocument;
            var isNewDrawing = !document.IsNamedDrawing;
            if (!new MyViewSaveCaller(new MyViewDialog(), TitleBlocks(), UILocalizationBuilder.Instance.UIlocalization).Execute(document))
                return;
            if (!isNewDrawing)
            {
                ((IAcadDocument)document.GetAcadDocument()).SendCommand("._QSAVE\n");
                return;
            }
            var listener = document.UserData[CSPerDocConsts.CheckInCalledVarName] as VaultCheckInCallerListener;
            if (document.IsNamedDrawing && AutoCadPropertyDefinitionInformation.Instance.ShowCheckInDialog == bool.TrueString
                && (listener == null || !listener.CheckInCalledBeforeSave))
                new CheckInCaller(new UnmanagedACad()).CheckInNow();
        }

        /// <summary>
        /// The title blocks named in the settings that the active drawing holds.
        /// </summary>
        private static List<ITitleBlock> TitleBlocks()
        {
            var names = AutoCadPropertyDefinitionInformation.Instance.TitleBlockDefinition;
            if (string.IsNullOrEmpty(names))
                return new List<ITitleBlock>();
            return names.Split(',').Select(name => (ITitleBlock)new TitleBlock.TitleBlock(name.Trim())).Where(t => t.Exists()).ToList();
        }
    }
}
