/*
 * Builds one listing row per company, holding its 111, 216, 190 and 296 declarations and deriving
 * a display colour for each. GetColorModelo maps a declaration's state flags to Lime, Orange,
 * Transparent or Plum. GetColorEmpresa then merges two of those colours into one company colour
 * for the 111/216 pair and for the 190/296 pair. The colours are recomputed on every read, and
 * nothing is stored or notified.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Irpf
{
    using System.Drawing;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

    public class ListadoEstadoLiquidacionesFiscalesDto
    {
        /// <summary>
        /// Empresa.
        /// </summary>
        public EmpresaLaboralListadoDto EmpresaLaboral { get; set; }

        /// <summary>
        /// The 111/216 pair combines into a single company colour using the rules in
        /// GetColorEmpresa.
        /// </summary>
        public Color ColorEmpresa111_216
        {
            get { return this.GetColorEmpresa(ColorModelo111, ColorModelo216); }
        }

        public Color ColorEmpresa190_296
        {
            get { return this.GetColorEmpresa(ColorModelo190, ColorModelo296); }
        }

        /// <summary>
        /// Modelo 111.
        /// </summary>
        public Modelo111Dto Modelo111 { get; set; }
        /// <summary>
        /// Each Modelo property is accepted by GetColorModelo as a DeclaracionDto, so only its
        /// Estado flags matter for the colour.
        /// </summary>
        public Color ColorModelo111
        {
            get { return GetColorModelo(Modelo111); }
        }

        /// <summary>
        /// Modelo 216.
        /// </summary>
        public Modelo216Dto Modelo216 { get; set; }
        public Color ColorModelo216
        {
            get { return GetColorModelo(Modelo216); }
        }

        /// <summary>
        /// Modelo 190.
        /// </summary>
        public Modelo190Dto Modelo190 { get; set; }
        public Color ColorModelo190
        {
            get { return GetColorModelo(Modelo190); }
        }

        /// <summary>
        /// Modelo 296.
        /// </summary>
        public DeclaracionDto Modelo296 { get; set; }
        public Color ColorModelo296
        {
            get { return GetColorModelo(Modelo296); }
        }

        private Color GetColorEmpresa(Color color1, Color color2)
        {
            var color = Color.Transparent;
            // Lime wins when both colours are Lime, or when one is Lime and the other Transparent.
            // For example, Lime with Transparent gives Lime, while Lime with Orange falls through
            // to Plum.
            if ((color1 == Color.Lime && color2 == Color.Lime)
                || (color1 == Color.Lime && color2 == Color.Transparent)
                || (color1 == Color.Transparent && color2 == Color.Lime))
            {
                color = Color.Lime;
            }
            else if (color1 == Color.Transparent && color2 == Color.Transparent)
            {
                color = Color.Transparent;
            }
            else
            {
                // Orange follows the same pairing rule: Orange with Orange or with Transparent
                // gives Orange. Any other mix, such as Orange with Plum, gives Plum.
                if ((color1 == Color.Orange && color2 == Color.Orange)
                    || (color1 == Color.Orange && color2 == Color.Transparent)
                    || (color1 == Color.Transparent && color2 == Color.Orange))
                {
                    color = Color.Orange;
                }
                else
                {
                    color = Color.Plum;
                }
            }
            return color;
        }

        private Color GetColorModelo(DeclaracionDto modelo)
        {
            var color = Color.Transparent;
            // A missing declaration or a missing Estado yields Transparent, the same colour as NP.
            if (modelo != null && modelo.Estado != null)
            {
                // FT, PT and EC are checked before RA, so a state with both EC and RA set shows
                // Lime.
                if (modelo.Estado.FT || modelo.Estado.PT || modelo.Estado.EC)
                {
                    color = Color.Lime;
                }
                else if (modelo.Estado.RA)
                {
                    color = Color.Orange;
                }
                else if (modelo.Estado.NP)
                {
                    color = Color.Transparent;
                }
                else
                {
                    // Plum covers any state with none of the five flags set.
                    color = Color.Plum;
                }
            }
            return color;
        }
    }
}
