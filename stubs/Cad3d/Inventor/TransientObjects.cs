// Stand-in for the 3D CAD program's API: factory of helper objects.
namespace Inventor
{
    public class TransientObjects
    {
        public NameValueMap CreateNameValueMap() => new NameValueMap();

        public TranslationContext CreateTranslationContext() => new TranslationContext();

        public DataMedium CreateDataMedium() => new DataMedium();

        public ObjectCollection CreateObjectCollection() => new ObjectCollection();
    }
}
