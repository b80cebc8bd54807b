using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    /// <summary>
    /// Empresa (cuenta de cotización) de un fichero de respuesta de bases, con si su respuesta no
    /// trae errores. Se compone con los métodos With.
    /// </summary>
    public class FicheroRespuestaEmpresaDto : BaseDto
    {
        public string Empresa { get; set; }

        public string Ccc { get; set; }

        public string Tipo { get; set; }

        public string Periodo { get; set; }

        public bool EsCorrecto { get; set; }

        public FicheroRespuestaEmpresaDto WithEmpresa(string empresa)
        {
            Empresa = empresa;
            return this;
        }

        public FicheroRespuestaEmpresaDto WithCcc(string ccc)
        {
            Ccc = ccc;
            return this;
        }

        public FicheroRespuestaEmpresaDto WithTipo(string tipo)
        {
            Tipo = tipo;
            return this;
        }

        public FicheroRespuestaEmpresaDto WithPeriodo(string periodo)
        {
            Periodo = periodo;
            return this;
        }

        public FicheroRespuestaEmpresaDto WithEsCorrecto(bool esCorrecto)
        {
            EsCorrecto = esCorrecto;
            return this;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Ccc, Empresa);
        }
    }
}
