/*
 * Seeds TipoRelacionLaboralCaracterEspecial with 41 fixed rows, each built by the domain factory
 * from a four-character code string paired with an enum member. Populate builds the whole list in
 * memory, hands it to the context's set with AddRange and commits it with a single SaveChanges
 * call. Unlike the exclusion-situation populater, it sends no progress message before starting.
 * The class holds no state, so each call builds and inserts a new list.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Stateless implementation of IPopulater; the codes and enum members exist only inside
    /// Populate, so changing this catalogue means editing that one list.
    /// </summary>
    public class TiposRelacionLaboralCaracterEspecialPopulater : IPopulater
    {
        /// <summary>
        /// TContext is constrained to DbContext so the generic context exposes Set&lt;T&gt;() and
        /// SaveChanges; the caller's model must include TipoRelacionLaboralCaracterEspecial, and
        /// the caller keeps ownership of the context, which is neither created nor disposed here.
        /// </summary>
        public void Populate<TContext>(TContext context)
            where TContext : DbContext
        {
            // Each factory call pairs a code string with one enum member, and the 41 codes are all
            // distinct and listed in ascending order from "0100" to "9929", with no member used
            // twice. Because they are string literals, leading zeros are kept exactly as written,
            // so "0100" stays four characters rather than becoming 100. The codes do not run in an
            // unbroken sequence ("9916" is followed by "9918", then "9920"), so a new entry needs
            // its code and enum member chosen together rather than inferred from its position in
            // the list.
            IList<TipoRelacionLaboralCaracterEspecial> collection = new List<TipoRelacionLaboralCaracterEspecial>()
            {
                TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0100", TipoRelacionLaboralCaracterEspecialEnum.PersonaldeAltaDireccion)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0301", TipoRelacionLaboralCaracterEspecialEnum.PenadoseninstitucionesPenitenciariasAprendizajeFormacion)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0302", TipoRelacionLaboralCaracterEspecialEnum.PenadoseninstitucionesPenitenciariasActividadLaboral)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0303", TipoRelacionLaboralCaracterEspecialEnum.PenadoseninstitucionesPenitenciariasBeneficioComunidad)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0304", TipoRelacionLaboralCaracterEspecialEnum.PenadoseninstitucionesPenitenciariasMenores)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0409", TipoRelacionLaboralCaracterEspecialEnum.DeportistasProfesionales)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0500", TipoRelacionLaboralCaracterEspecialEnum.RepresentantesdeComercio)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0501", TipoRelacionLaboralCaracterEspecialEnum.RepresentantesdeComercioVendedoresdelcupondelaONCE)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0600", TipoRelacionLaboralCaracterEspecialEnum.MinusvalidosenCentrosEspecialesdeEmpleo)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0601", TipoRelacionLaboralCaracterEspecialEnum.Minusvalidoprocedenteenclavelaboral)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0602", TipoRelacionLaboralCaracterEspecialEnum.DiscapacitadoOrganizacionNacionaldeCiegos)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0700", TipoRelacionLaboralCaracterEspecialEnum.EstibadoresPortuarios)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0800", TipoRelacionLaboralCaracterEspecialEnum.Artistasenespectaculospublicos)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0900", TipoRelacionLaboralCaracterEspecialEnum.Abogadosendespachosdeabogados)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9901", TipoRelacionLaboralCaracterEspecialEnum.InvestigadoresdelSistemaEspanyoldeCienciayTecnologíaContratosPracticas)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9902", TipoRelacionLaboralCaracterEspecialEnum.MedicosInterinosResidentes)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9903", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorAyudante)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9904", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorAyudanteDoctor)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9905", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorColaborador)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9906", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorContratadoDoctor)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9907", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorAsociado)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9908", TipoRelacionLaboralCaracterEspecialEnum.UniversidadPublicaProfesorVisitante)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9909", TipoRelacionLaboralCaracterEspecialEnum.PersonalinvestigadorenformacionBeca)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9910", TipoRelacionLaboralCaracterEspecialEnum.PersonalinvestigadorenformacionContratopracticas)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9911", TipoRelacionLaboralCaracterEspecialEnum.AlumnosTrabajadoresenprogramasdeescuelastaller)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9912", TipoRelacionLaboralCaracterEspecialEnum.AlumnosTrabajadoresenprogramasdecasasdeoficios)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9913", TipoRelacionLaboralCaracterEspecialEnum.AlumnosTrabajadoresenprogramasdetalleresdeempleo)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9914", TipoRelacionLaboralCaracterEspecialEnum.PensionistadeincapacidadSeguridadSocial)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9915", TipoRelacionLaboralCaracterEspecialEnum.Pensionistadeincapacidadclasespasivas)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9916", TipoRelacionLaboralCaracterEspecialEnum.PersonalInvestigadorIDI)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9918", TipoRelacionLaboralCaracterEspecialEnum.ContratosdeFormacionProrrogasposterioresal18062010)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9920", TipoRelacionLaboralCaracterEspecialEnum.ContratosdeFormacionnobonificadasposteriores18062011)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9921", TipoRelacionLaboralCaracterEspecialEnum.Contratopredoctoral)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9922", TipoRelacionLaboralCaracterEspecialEnum.ParticipanteenProgramasparalaformacion)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9923", TipoRelacionLaboralCaracterEspecialEnum.PracticasnoLaboralesenempresa)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9924", TipoRelacionLaboralCaracterEspecialEnum.Sociosociedadlaboral)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9925", TipoRelacionLaboralCaracterEspecialEnum.Nosociosociedadlaboral)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9926", TipoRelacionLaboralCaracterEspecialEnum.AlumnoparticipanteenProyectosdeEmpleoFormacion)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9927", TipoRelacionLaboralCaracterEspecialEnum.PracticasAcademicasExternas)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9928", TipoRelacionLaboralCaracterEspecialEnum.PracticascurricularesexternasRealDecretoLey82014)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9929", TipoRelacionLaboralCaracterEspecialEnum.ContratoPredectoralNoIncentivado)
            };

            // AddRange marks all 41 entities as Added at once, and in EF6 it runs change detection
            // once for the whole batch rather than once per entity; nothing is written until
            // SaveChanges. No lookup for existing codes is done, so this expects a table that does
            // not already hold these rows.
            context.Set<TipoRelacionLaboralCaracterEspecial>().AddRange(collection);
            // A single SaveChanges commits the batch along with any other pending changes in the
            // context; EF6 wraps the work in one transaction, so if any insert fails, for example
            // on a key or constraint conflict, none of the 41 rows are kept and the exception
            // reaches the caller.
            context.SaveChanges();
        }
    }
}
