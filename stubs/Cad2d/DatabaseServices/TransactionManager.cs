// Stand-in for the 2D CAD program's transaction manager of a database.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }
}
