/*
 * Rewires accounting links for standard salary concepts by pointing their concept ids at active
 * salary concepts found by code. The method loads the active concepts once and gets the employee
 * account configuration from PersonalServices. It then overwrites ConceptoSalarialId on every
 * concept link under the selected accounts, in the employee, company, regular and discount groups.
 * It also resolves many other codes to ids. It writes only to the objects it receives and makes no
 * save call of its own.
 */
using Ralrolio.Evolution.Domain.Entities.Asientos;
using Ralrolio.Evolution.Laboral.Application.Services;
using Ralrolio.Evolution.Laboral.Domain.Entities.Liquidaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Configura los enlaces contables de los conceptos salariales estándar según las reglas de negocio.
    /// </summary>
    public partial class CreacionEnlaceContableEstandarUpdater : Core.Infraestructure.Data.Initializers.Populaters.IUpdater
    {
        /// <summary>
        /// Tells the initialization pipeline which stage this updater belongs to.
        /// </summary>
        public DataInitializationStages Stage => DataInitializationStages.CreacionEnlaceContableEstandar;
        /// <summary>
        /// Settable flag for the pipeline; EjecutarActualizacion neither reads nor sets it.
        /// </summary>
        public bool UpdateRequired { get; set; }

        /// <summary>
        /// Runs the whole update in one pass over the unit of work supplied by the caller.
        /// </summary>
        public void EjecutarActualizacion(RalrolioUnitOfWork unitOfWork)
        {
            // Built over the same unit of work, so the service reads through the same repositories
            // as the queries below.
            var personalServices = new PersonalServices(unitOfWork);

            // A fresh instance is handed to the service, which returns the account configuration
            // that is edited below.
            var cuentaContable = new PersonalCuentaContable();

            // Withdrawn (Baja) concepts are filtered out, so a code held only by a withdrawn
            // concept resolves to nothing. ToList runs the query once, so every later
            // FirstOrDefault searches this in-memory list.
            var conceptosSalariales = unitOfWork.Repository<ConceptoSalarial>().Query().Where(e => !e.Baja).ToList();

            // Each lookup yields a nullable Id: null when no active concept has the code,
            // otherwise the first match in list order. Paired variables share a code, so 010 and
            // 020 (both code 112) always hold the same value.
            var conceptoSalarial010 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 112)?.Id;
            var conceptoSalarial020 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 112)?.Id;
            var conceptoSalarial030 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 113)?.Id;
            var conceptoSalarial030_1 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 113)?.Id;
            var conceptoSalarial030_2 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 115)?.Id;
            var conceptoSalarial030_3 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 115)?.Id;
            var conceptoSalarial110 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 338)?.Id;
            var conceptoSalarial110_1 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 338)?.Id;
            var conceptoSalarialDevengo = conceptosSalariales.FirstOrDefault(c => c.Codigo == 41)?.Id;
            var conceptoSalarialDevengoSegSoc = conceptosSalariales.FirstOrDefault(c => c.Codigo == 42)?.Id;
            var conceptoSalarialDevengoIrpf = conceptosSalariales.FirstOrDefault(c => c.Codigo == 114)?.Id;
            var conceptoSalarial210 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 664)?.Id;
            var conceptoSalarial220 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 429)?.Id;
            var conceptoSalarial320 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 429)?.Id;
            var conceptoSalarial330 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 292)?.Id;
            var conceptoSalarial340 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 292)?.Id;
            var conceptoSalarial350 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 114)?.Id;
            var conceptoSalarial360 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 114)?.Id;
            var conceptoSalarial370 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 430)?.Id;
            var conceptoSalarial370_1 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 430)?.Id;
            var conceptoSalarial370_2 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 431)?.Id;
            var conceptoSalarial370_3 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 431)?.Id;

            // Every reassignment below changes objects reached from this result, so it must be
            // obtained before them.
            var cuentaContablePersonal = personalServices.ObtenerCuentaContablePersonalLaboral(cuentaContable);

            // Accounts are matched by the exact string "642". Where is lazy, so the filter runs
            // when the next line enumerates it.
            var grupoCuentaContablePersonal642 = cuentaContablePersonal.GrupoContable.Cuentas.Where(x => x.Cuenta == "642");
            // ToList takes a snapshot of the links before ForEach writes to them. Every link under
            // those accounts gets the Id of code 615, or 0 when that code is absent. The lookup
            // runs once per link but returns the same value each time.
            grupoCuentaContablePersonal642.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 615)?.Id ?? 0);
            // The discount group gets the same code 615 assignment, so both groups point at one
            // concept.
            var grupoCuentaContablePersonal642desc = cuentaContablePersonal.GrupoContableDescuento.Cuentas.Where(x => x.Cuenta == "642");
            grupoCuentaContablePersonal642desc.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 615)?.Id ?? 0);

            // Accounts matching either constant receive code 616. If a constant also equals "642",
            // this later assignment overwrites the 615 set above, because it runs afterwards.
            var grupoCuentaContablePersonal646 = cuentaContablePersonal.GrupoContable.Cuentas.Where(x => x.Cuenta == PersonalCuentaContable.Cgsscing646 || x.Cuenta == PersonalCuentaContable.Cgsscing642);
            grupoCuentaContablePersonal646.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 616)?.Id ?? 0);
            // Mirrors the previous step for the discount group, with the two conditions in swapped
            // order; the order has no effect on which accounts match.
            var grupoCuentaContablePersonal646Desc = cuentaContablePersonal.GrupoContableDescuento.Cuentas.Where(x => x.Cuenta == PersonalCuentaContable.Cgsscing642 || x.Cuenta == PersonalCuentaContable.Cgsscing646);
            grupoCuentaContablePersonal646Desc.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 616)?.Id ?? 0);

            // The variable now holds the first concept in list order whose code is in the set, not
            // the first code in the array. For example, if the list holds 656 before 650, the
            // result is the Id for 656. It is null when none of the four codes is present.
            conceptoSalarial210 = conceptosSalariales.FirstOrDefault(c => new[] { 650, 651, 646, 656 }.Contains(c.Codigo))?.Id;

            // GrupoContableEmpresa is filtered directly, with no Cuentas step, so it is itself the
            // sequence of accounts. Links under "642" get code 662, or 0.
            var grupoCuentaContablePersonalEmpresa642 = cuentaContablePersonal.GrupoContableEmpresa.Where(x => x.Cuenta == "642");
            grupoCuentaContablePersonalEmpresa642.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 662)?.Id ?? 0);
            // The company discount group gets the same code 662 assignment as the company group.
            var grupoCuentaContablePersonalEmpresaDescuento642 = cuentaContablePersonal.GrupoContableDescuentoEmpresa.Where(x => x.Cuenta == "642");
            grupoCuentaContablePersonalEmpresaDescuento642.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 662)?.Id ?? 0);

            // Only Cgsscing646 is matched on the company side, unlike the employee side, which
            // also accepts Cgsscing642. Matching links get code 663, or 0.
            var grupoCuentaContablePersonalEmpresa642Ss = cuentaContablePersonal.GrupoContableEmpresa.Where(x => x.Cuenta == PersonalCuentaContable.Cgsscing646);
            grupoCuentaContablePersonalEmpresa642Ss.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 663)?.Id ?? 0);
            var grupoCuentaContablePersonalEmpresaDescuento642Ss = cuentaContablePersonal.GrupoContableDescuentoEmpresa.Where(x => x.Cuenta == PersonalCuentaContable.Cgsscing646);
            grupoCuentaContablePersonalEmpresaDescuento642Ss.SelectMany(x => x.Conceptos).ToList().ForEach(e => e.ConceptoSalarialId = conceptosSalariales.FirstOrDefault(c => c.Codigo == 663)?.Id ?? 0);

            // From here, "?? 0" turns a missing code into the int 0 instead of null, so every
            // variable below is a plain int.
            var conceptoAntigüedad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 2)?.Id ?? 0;
            var conceptoGratificaciones = conceptosSalariales.FirstOrDefault(c => c.Codigo == 3)?.Id ?? 0;
            var conceptoProductividad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 4)?.Id ?? 0;
            var conceptorSalarioBase = conceptosSalariales.FirstOrDefault(c => c.Codigo == 5)?.Id ?? 0;
            var conceptorSalarioMensual = conceptosSalariales.FirstOrDefault(c => c.Codigo == 6)?.Id ?? 0;
            var conceptorPlus = conceptosSalariales.FirstOrDefault(c => c.Codigo == 7)?.Id ?? 0;
            var conceptorPlusPasivo = conceptosSalariales.FirstOrDefault(c => c.Codigo == 8)?.Id ?? 0;
            var conceptorPlusEmpresa = conceptosSalariales.FirstOrDefault(c => c.Codigo == 9)?.Id ?? 0;
            var conceptorPlusPension = conceptosSalariales.FirstOrDefault(c => c.Codigo == 10)?.Id ?? 0;
            var conceptorPluspRODUCTIVIDADFIJA = conceptosSalariales.FirstOrDefault(c => c.Codigo == 11)?.Id ?? 0;
            var conceptorPlusRestructuracionIP = conceptosSalariales.FirstOrDefault(c => c.Codigo == 12)?.Id ?? 0;
            var conceptorPlusAsegIndividual = conceptosSalariales.FirstOrDefault(c => c.Codigo == 13)?.Id ?? 0;
            var conceptorPlusAsegIndividualPasivo = conceptosSalariales.FirstOrDefault(c => c.Codigo == 14)?.Id ?? 0;
            var conceptorPlusAdicionalCompleJornada = conceptosSalariales.FirstOrDefault(c => c.Codigo == 15)?.Id ?? 0;
            var conceptorPlusNocturnidad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 16)?.Id ?? 0;
            var conceptorPlusAutoridadDirectiva = conceptosSalariales.FirstOrDefault(c => c.Codigo == 17)?.Id ?? 0;
            var conceptorPlusDificultadPeligrosidad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 18)?.Id ?? 0;
            var conceptorPlusVacaciones = conceptosSalariales.FirstOrDefault(c => c.Codigo == 19)?.Id ?? 0;
            var conceptorPlusResponsabilidad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 20)?.Id ?? 0;
            var conceptorPlusGarantiaServM = conceptosSalariales.FirstOrDefault(c => c.Codigo == 21)?.Id ?? 0;
            // Codes 121 to 127 are resolved in the middle of the low-numbered run, which continues
            // from 22 just after them.
            var conceptorPlusFondospromocion = conceptosSalariales.FirstOrDefault(c => c.Codigo == 121)?.Id ?? 0;
            var conceptorPlusDirectivo = conceptosSalariales.FirstOrDefault(c => c.Codigo == 122)?.Id ?? 0;
            var conceptorPlusIncProductividad = conceptosSalariales.FirstOrDefault(c => c.Codigo == 123)?.Id ?? 0;
            var conceptorPlusIncVtaTech = conceptosSalariales.FirstOrDefault(c => c.Codigo == 124)?.Id ?? 0;
            var conceptorPlusComplementario = conceptosSalariales.FirstOrDefault(c => c.Codigo == 125)?.Id ?? 0;
            var conceptorPlusVariableVendedor = conceptosSalariales.FirstOrDefault(c => c.Codigo == 126)?.Id ?? 0;
            var conceptorPlusProgramacion = conceptosSalariales.FirstOrDefault(c => c.Codigo == 127)?.Id ?? 0;
            // Resumes the sequence at code 22, carrying on from code 21 above.
            var conceptorPlusGarantiaServMCompensacion = conceptosSalariales.FirstOrDefault(c => c.Codigo == 22)?.Id ?? 0;
            var conceptorPlusValenciaActiva = conceptosSalariales.FirstOrDefault(c => c.Codigo == 23)?.Id ?? 0;
            var conceptorPlusMantenimiento = conceptosSalariales.FirstOrDefault(c => c.Codigo == 24)?.Id ?? 0;
            var conceptorPlusGarantiaServMSoporteTecnico = conceptosSalariales.FirstOrDefault(c => c.Codigo == 25)?.Id ?? 0;
            var conceptorPlusProductividadFija = conceptosSalariales.FirstOrDefault(c => c.Codigo == 26)?.Id ?? 0;
            var conceptorPlusImplantacion = conceptosSalariales.FirstOrDefault(c => c.Codigo == 27)?.Id ?? 0;
            var conceptorPlusDeterminarVendedor = conceptosSalariales.FirstOrDefault(c => c.Codigo == 28)?.Id ?? 0;
            var conceptorPlusSpeedConsultoria = conceptosSalariales.FirstOrDefault(c => c.Codigo == 29)?.Id ?? 0;
            var conceptorPlusGarantiaServMProgramacion = conceptosSalariales.FirstOrDefault(c => c.Codigo == 30)?.Id ?? 0;
            var conceptorPlusOtros = conceptosSalariales.FirstOrDefault(c => c.Codigo == 31)?.Id ?? 0;
            var conceptorPlusGarantiaServMAtPuestoTrabajo = conceptosSalariales.FirstOrDefault(c => c.Codigo == 32)?.Id ?? 0;
            var conceptorPlusGarantiaServMAtAplicaciones = conceptosSalariales.FirstOrDefault(c => c.Codigo == 33)?.Id ?? 0;
            var conceptorPlusPuestaProducto = conceptosSalariales.FirstOrDefault(c => c.Codigo == 34)?.Id ?? 0;
            var conceptorPlusGarantiaServMFinanzas = conceptosSalariales.FirstOrDefault(c => c.Codigo == 35)?.Id ?? 0;
            var conceptorPlusVariableNoComercial = conceptosSalariales.FirstOrDefault(c => c.Codigo == 36)?.Id ?? 0;
            var conceptorPlusPremioGarantiaServMantenimiento = conceptosSalariales.FirstOrDefault(c => c.Codigo == 37)?.Id ?? 0;
            var conceptorPlusPromocionVentas = conceptosSalariales.FirstOrDefault(c => c.Codigo == 38)?.Id ?? 0;
            var conceptorPlusVariableOpción = conceptosSalariales.FirstOrDefault(c => c.Codigo == 39)?.Id ?? 0;
            // The sequence jumps from 40 to 43. Codes 41 and 42 were resolved earlier into the
            // accrual variables, as nullable ids.
            var conceptorPlusVariableOpcion40 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 40)?.Id ?? 0;
            var conceptorPlusVariableOpcion43 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 43)?.Id ?? 0;
            var conceptorPlusVariableOpcion44 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 44)?.Id ?? 0;
            var conceptorPlusVariableOpcion45 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 45)?.Id ?? 0;
            var conceptorPlusVariableOpcion46 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 46)?.Id ?? 0;
            var conceptorPlusVariableOpcion47 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 47)?.Id ?? 0;
            // The last lookup, code 48, like the others yields 0 when no active concept has that
            // code.
            var conceptorPlusVariableOpcion48 = conceptosSalariales.FirstOrDefault(c => c.Codigo == 48)?.Id ?? 0;
        }
    }
}
