// Stand-in for the 3D CAD program's API: CommandTypesEnum.
namespace Inventor
{
    public enum CommandTypesEnum
    {
        kShapeEditCmdType,
        kQueryOnlyCmdType,
        kFileOperationsCmdType,
        kNonShapeEditCmdType,
    }
}
