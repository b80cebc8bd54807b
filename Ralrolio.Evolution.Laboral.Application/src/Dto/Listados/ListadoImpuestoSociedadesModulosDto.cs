/*
 * Gathers the data of an Impuesto sobre Sociedades modules listing: a list of
 * DatosTrabajadorImpuestoSociedadesDto entries and a list of Tipo totals. Each Tipo is labelled by
 * FijoNoFijo and sexo. It holds workers in alta at the start, altas and bajas in the period,
 * workers in alta at the end, and average staff, overall and for disability. All of these are
 * doubles, so averages can carry fractions. Nothing here fills or checks the totals, so any
 * agreement between the start, altas, bajas and end counts rests on the code that builds them.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoImpuestoSociedadesModulosDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region Constructores

        /// <summary>
        /// Both lists start empty, so readers can iterate them straight after construction.
        /// </summary>
        public ListadoImpuestoSociedadesModulosDto()
        {
            this.Trabajadores = new List<DatosTrabajadorImpuestoSociedadesDto>();
            this.Totales = new List<Tipo>();
        }

        #endregion

        #region Campos

        IList<DatosTrabajadorImpuestoSociedadesDto> _trabajadores;
        IList<Tipo> _totales;

        #endregion

        #region Propiedades

        public IList<DatosTrabajadorImpuestoSociedadesDto> Trabajadores
        {
            get
            {
                return _trabajadores;
            }
            set
            {
                _trabajadores = value;
            }
        }

        public IList<Tipo> Totales
        {
            get
            {
                return _totales;
            }
            set
            {
                _totales = value;
            }
        }

        #endregion

        #region Clases Anidadas

        /// <summary>
        /// A nested plain holder that does not derive from BaseDto; it declares no constructor, so
        /// every number starts at 0 and both strings at null.
        /// </summary>
        public class Tipo
        {
            private string _fijonofijo;
            private string _sexo;
            private double _trabajadoresalta;
            private double _altasperiodo;
            private double _bajasperiodo;
            private double _trabajadoresaltafinal;
            private double _plantilladiscap;
            private double _plantillamedia;

            public string FijoNoFijo
            {
                get { return _fijonofijo; }
                set { _fijonofijo = value; }
            }

            /// <summary>
            /// Spelled in lowercase, unlike its siblings; bindings and reflection must use this
            /// exact name.
            /// </summary>
            public string sexo
            {
                get { return _sexo; }
                set { _sexo = value; }
            }

            public double TrabajadoresAltaInicio
            {
                get { return _trabajadoresalta; }
                set { _trabajadoresalta = value; }
            }

            /// <summary>
            /// Named AltasDuracionElPeriodo while its counterpart is BajasDuranteElPeriodo; callers
            /// must use each name exactly as spelled.
            /// </summary>
            public double AltasDuracionElPeriodo
            {
                get { return _altasperiodo; }
                set { _altasperiodo = value; }
            }

            public double BajasDuranteElPeriodo
            {
                get { return _bajasperiodo; }
                set { _bajasperiodo = value; }
            }

            public double TrabajadoresEnAltaAlFinal
            {
                get { return _trabajadoresaltafinal; }
                set { _trabajadoresaltafinal = value; }
            }

            public double PlantillaMediaDiscapacidad
            {
                get { return _plantilladiscap; }
                set { _plantilladiscap = value; }
            }

            public double PlantillaMedia
            {
                get { return _plantillamedia; }
                set { _plantillamedia = value; }
            }
        }

        #endregion
    }
}
