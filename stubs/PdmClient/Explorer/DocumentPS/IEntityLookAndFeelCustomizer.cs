// Stand-in for the PDM desktop client's document commands: how a relationship grid shows and checks entities.
using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils;

namespace Connectivity.Explorer.DocumentPS
{
    public interface IEntityLookAndFeelCustomizer
    {
        void CustomizeAppearance(IEntity entity, bool isFileFocused, AppearanceObject appearance, RelationshipGridColumn column);

        string GetToolTip(IEntity entity);

        bool IsCheckStateLocked(IEntity entity);

        bool GetInitialCheckState(IEntity entity);

        bool IsDesignVisualization(IEntity entity);

        EViewOptions GetSupportedViewOptions();

        RelationshipFeatures GetSupportedRelationshipFeatures();

        string GetImageCode(IEntity entity);
    }
}
