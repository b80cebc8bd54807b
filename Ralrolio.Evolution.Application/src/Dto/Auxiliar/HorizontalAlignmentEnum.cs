/*
 * Four horizontal alignment choices. An unset value defaults to Left, which is 0.
 */
namespace Ralrolio.Evolution.Application.Dto.Auxiliar
{
    public enum HorizontalAlignmentEnum
    {
        Left,
        Center,
        Right,
        Stretch
    }
}
