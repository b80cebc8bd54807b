/*
 * Static one-line selector and predicate functions for the trabajador service, each reading a
 * single member of its argument or testing a simple condition. Being named static methods, they
 * can be passed as delegates to LINQ operators such as OrderBy, Where, GroupBy and Select. They
 * hold no state and depend on no call order; the only clock they read is DateTime.Now, in the
 * bonificación validity test. Some pairs return the same member under different names, and several
 * take dynamic arguments whose members are resolved only at run time.
 */
using AutoMapper;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Action = System.Action;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : Core.Application.BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        private static int GetNumeroFicha(Ficha x) => x.Numero;
        private static int GetIdTrabajadorERE(TrabajadorERE x) => x.Id;
        private static int GetIdBonificacion(BonificacionTrabajador b) => b.Id;
        /// <summary>
        /// True for any nonzero Id, negative values included; only an Id of exactly 0 yields false.
        /// </summary>
        private static bool TieneIdClausula(ClausulaContratoTrabajador x) => x.Id != 0;
        private static int GetIdClausula(ClausulaContratoTrabajador x) => x.Id;
        private static int GetIdVariacion(VariacionBase v) => v.Id;
        private static int GetIdFdi(FDI m) => m.Id;
        private static int GetIdAfi(AFI m) => m.Id;
        private static int GetIdClausulaContrato(ClausulaContratoTrabajador b) => b.Id;
        private static int GetIdClausulaDto(ClausulaContratoTrabajadorDto x) => x.Id;
        /// <summary>
        /// This test and EsClausulaConMaestro are exact complements, so for any clause exactly one
        /// of them returns true.
        /// </summary>
        private static bool EsClausulaSinMaestro(ClausulaContratoTrabajador x) => x.ClausulaContratoMaestro == null;
        private static bool EsClausulaConMaestro(ClausulaContratoTrabajador x) => x.ClausulaContratoMaestro != null;
        private static int GetIdBonificacionTrabajador(BonificacionTrabajador b) => b.Id;
        private static bool TieneBonificacion(BonificacionTrabajador x) => x.Bonificacion != null;
        /// <summary>
        /// Dereferences Bonificacion without a check, so a bonificación whose Bonificacion is null
        /// throws NullReferenceException; TieneBonificacion is the test that screens those out
        /// first.
        /// </summary>
        private static int GetCodigoBonificacion(BonificacionTrabajador x) => x.Bonificacion.Codigo;
        /// <summary>
        /// Returns the int key of a grouping of bonificaciones.
        /// </summary>
        private static int GetClaveGrupoBonificacion(IGrouping<int, BonificacionTrabajador> x) => x.Key;
        /// <summary>
        /// Orders a group newest concession first and copies it to a list. Nullable comparison
        /// ranks null below every date, so entries without FechaConcesion come last: a group with a
        /// recent date, an older date and null sorts as recent, older, null.
        /// </summary>
        private static List<BonificacionTrabajador> OrdenarPorFechaConcesion(IGrouping<int, BonificacionTrabajador> x) => x.OrderByDescending(y => y.FechaConcesion).ToList();
        /// <summary>
        /// Valid only when a concession date exists and has already arrived, and the expiry is
        /// either absent or not yet passed. For example, a concession in the past with no expiry
        /// returns true, and one that expired yesterday returns false. DateTime.Now is read once
        /// for each comparison.
        /// </summary>
        private static bool EsBonificacionVigente(BonificacionTrabajador x) => (x.FechaConcesion != null && x.FechaConcesion <= DateTime.Now && (x.FechaVencimiento == null || x.FechaVencimiento >= DateTime.Now));
        /// <summary>
        /// The argument is dynamic, so Id is bound at run time; an object without that member
        /// throws RuntimeBinderException instead of failing at compile time.
        /// </summary>
        private static int GetIdDatosFicha(dynamic f) => f.Id;
        private static int GetNumeroSalario(dynamic x) => x.Numero;
        private static int GetNumeroSalarioOrden(dynamic x) => x.Numero;
        private static int GetNumeroSalarioAgrupado(dynamic x) => x.Numero;
        /// <summary>
        /// FechaAlta is looked up at run time and converted to DateTime?, so a value of an
        /// incompatible type throws at the call.
        /// </summary>
        private static DateTime? GetFechaAltaContrato(dynamic f) => f.FechaAlta;
        private static int GetFichaIdContrato(dynamic f) => f.FichaId;
        /// <summary>
        /// Vencimiento is nullable; in an ascending sort, extensions without an expiry come before
        /// every dated one.
        /// </summary>
        private static DateTime? GetVencimientoProrroga(ProrrogaContrato x) => x.Vencimiento;
        private static int GetIdFicha(Ficha x) => x.Id;
        private static int GetIdCentroListado(CentroListadoDto x) => x.Id;
        private static int GetNumeroFichaOrden(Ficha x) => x.Numero;
        private static bool EsFirmanteSeguridadSocial(Representante x) => x.FirmaSeguridadSocial;
        private static int GetIdFichaOrden(Ficha x) => x.Id;
        private static bool EsAjuste(VariacionDiaYHora x) => x.Tipo == TipoDiaYHoraEnum.Ajuste;
        private static IEnumerable<DiaVariacion> GetDiasAjuste(VariacionDiaYHora v) => v.Dias;
        /// <summary>
        /// Both bounds are strict, so 0 and 100 are excluded: a Cantidad of 50 returns true, while
        /// 0 or 100 returns false.
        /// </summary>
        private static bool EsCantidadParcial(DiaVariacion x) => x.Cantidad < 100 && x.Cantidad > 0;
        /// <summary>
        /// Compares against the enum member spelled Disminuccion, which is the only decrease value
        /// this test matches.
        /// </summary>
        private static bool EsDisminucion(VariacionDiaYHora x) => x.Tipo == TipoDiaYHoraEnum.Disminuccion;
        private static IEnumerable<DiaVariacion> GetDiasDisminucion(VariacionDiaYHora v) => v.Dias;
        private static IEnumerable<DiaVariacion> GetDiasVariacion(VariacionDiaYHora v) => v.Dias;
        private static int GetIdTrabajadorEREOrden(TrabajadorERE x) => x.Id;
        private static int GetIdDeuda(DeudaBase x) => x.Id;
        private static IEnumerable<DescuentoDeuda> GetDescuentosDeuda(DeudaBase x) => x.Descuentos;
        private static int GetIdDescuento(DescuentoDeuda x) => x.Id;
        private static int GetCodigoConceptoConvenio(ConceptoSalarialConvenio x) => x.Codigo;
        private static int GetCodigoConceptoConvenioOrden(ConceptoSalarialConvenio x) => x.Codigo;
        private static int GetEmpresaId(TrabajadorListDto x) => x.EmpresaId;
        /// <summary>
        /// Dereferences Trabajador, so an incidencia whose Trabajador is null throws
        /// NullReferenceException.
        /// </summary>
        private static int GetIdTrabajadorIncidencia(IncidenciaImportacionDto x) => x.Trabajador.Id;
        private static int GetNumeroCategoriaEnFecha(dynamic x) => x.Numero;
        private static int GetNumeroFichaERE(TrabajadorListEREDto x) => x.NumeroFicha;
        private static string GetCodigoCentroERE(TrabajadorListEREDto x) => x.CodigoCentro;
        private static string GetCodigoTrabajadorERE(TrabajadorListEREDto y) => y.CodigoTrabajador;
        /// <summary>
        /// Returns the procedure type of an ERE list row, suitable as a grouping or filtering key.
        /// </summary>
        private static TipoProcedimientoEnum GetTipoProcedimientoERE(TrabajadorListEREDto x) => x.TipoProcedimiento;
    }
}
