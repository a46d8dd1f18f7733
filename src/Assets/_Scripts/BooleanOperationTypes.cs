/*
 * Names five comparison kinds: less, greater, equal and two inclusive forms.
 */
namespace MelsaVo
{
    public enum BooleanOperationTypes
    {
        Less,
        Greater,
        Equal,
        GreaterOrEqual,
        LessOrEqual
    }
}
