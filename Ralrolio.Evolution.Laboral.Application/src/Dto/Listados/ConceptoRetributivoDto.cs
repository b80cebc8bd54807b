/*
 * Holds one row of a pay-concept listing: the grouping keys (tariff group, professional category,
 * job post and a free-text value), the concept's type, code and description, the worker's sex and
 * identity, the amount paid, and the overtime and complementary-hours bases. Every property is a
 * plain field wrapper with no validation or change notification, so any value, including null
 * strings or negative amounts, is stored as given. The only derived member is the text form of the
 * concept type, which is read on demand.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ConceptoRetributivoDto
    {
        /// <summary>
        /// Grupo tarifa
        /// </summary>
        private string _grupoTarifa;

        public string GrupoTarifa
        {
            get { return _grupoTarifa; }
            set { _grupoTarifa = value; }
        }

        /// <summary>
        /// Categoria profesional
        /// </summary>
        private string _categoriaProfesional;

        public string CategoriaProfesional
        {
            get { return _categoriaProfesional; }
            set { _categoriaProfesional = value; }
        }

        /// <summary>
        /// Puesto de trabajo
        /// </summary>
        private string _puestoTrabajo;

        public string PuestoTrabajo
        {
            get { return _puestoTrabajo; }
            set { _puestoTrabajo = value; }
        }

        /// <summary>
        /// Valor
        /// </summary>
        private string _valor;

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        /// <summary>
        /// Tipo concepto
        /// </summary>
        private TipoConceptoRegistroRetributivoEnum _tipoConcepto;

        public TipoConceptoRegistroRetributivoEnum TipoConcepto
        {
            get { return _tipoConcepto; }
            set { _tipoConcepto = value; }
        }

        /// <summary>
        /// Read-only and without a backing field: each read calls GetDescription on the current
        /// TipoConcepto, so it always reflects the latest assignment to that property and needs no
        /// separate update.
        /// </summary>
        public string TipoConceptoString
        {
            get { return TipoConcepto.GetDescription(); }
        }

        /// <summary>
        /// Descripcion
        /// </summary>
        private string _descripcion;

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        /// <summary>
        /// Codigo
        /// </summary>
        private int _codigo;

        public int Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        /// <summary>
        /// Sexo
        /// </summary>
        private TipoSexo _sexo;

        public TipoSexo Sexo
        {
            get { return _sexo; }
            set { _sexo = value; }
        }

        /// <summary>
        /// Retribucion
        /// </summary>
        private decimal _retribucion;

        /// <summary>
        /// Amount for this concept as a decimal; unlike Valor, which is kept as text, it can be
        /// summed or averaged directly.
        /// </summary>
        public decimal Retribucion
        {
            get { return _retribucion; }
            set { _retribucion = value; }
        }


        private int _idTrabajador;

        /// <summary>
        /// The worker key and the worker display text are set independently, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public int IdTrabajador
        {
            get { return _idTrabajador; }
            set { _idTrabajador = value; }
        }

        private string _trabajador;

        public string Trabajador
        {
            get { return _trabajador; }
            set { _trabajador = value; }
        }

        /// <summary>
        /// Base horas extras
        /// </summary>
        private decimal _baseHorasExtras;

        public decimal BaseHorasExtras
        {
            get { return _baseHorasExtras; }
            set { _baseHorasExtras = value; }
        }

        /// <summary>
        /// Base horas complementarias
        /// </summary>
        private decimal _baseHorasComplementarias;

        public decimal BaseHorasComplementarias
        {
            get { return _baseHorasComplementarias; }
            set { _baseHorasComplementarias = value; }
        }
    }
}
