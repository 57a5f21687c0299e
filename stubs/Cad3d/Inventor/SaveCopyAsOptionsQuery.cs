// Stand-in for the 3D CAD program's API: the indexed "has options" question of an export add-in.
namespace Inventor
{
    public class SaveCopyAsOptionsQuery
    {
        private readonly TranslatorAddIn _translator;

        internal SaveCopyAsOptionsQuery(TranslatorAddIn translator)
        {
            _translator = translator;
        }

        public bool this[object sourceObject, TranslationContext context, NameValueMap options] => _translator.HasOptions;
    }
}
