/*
 * Builds the Entity Framework 6 model for the Laboral domain from a single DbModelBuilder.
 * OnModelCreating is the only entry point. It first registers the domain's entity types, then
 * declares relationships and cascade rules inline, then calls a series of private Configure
 * helpers, each grouping one area: Trabajador and payroll, CNAE and CNO codes, Convenio and
 * Categoria, EmpresaLaboral centres, ConceptoSalarialTrabajador, and decimal precision. The class
 * keeps no state, so everything it produces is the configuration left in the builder. A few
 * relationships are declared both inline and again in a helper, so a change to one declaration
 * must be carried to the other.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data
{
	using System;
	using System.Data.Entity;
	using Ralrolio.Core.Infraestructure.CrossCutting;
	using Ralrolio.Core.Infraestructure.Data;
	using Ralrolio.Evolution.Domain.Entities.Asientos;
	using Ralrolio.Evolution.Domain.Entities.Bancos;
	using Ralrolio.Evolution.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Domain.Entities.Maestros;
	using Ralrolio.Evolution.Infraestructure.Data;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Impresos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Traspaso;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

	/// <summary>
	/// Implements IDbSetProvider by writing its mapping into the builder passed to OnModelCreating.
	/// It has no fields, so the same instance can configure any number of builders.
	/// </summary>
	public class RalrolioLaboralDbSetProvider : IDbSetProvider
	{
		/// <summary>
		/// Calls run in this order against the same modelBuilder: registration, the inline
		/// relationships below, then the Configure helpers. Nothing is returned.
		/// </summary>
		public void OnModelCreating(DbModelBuilder modelBuilder)
		{
			// Registration runs first, so every listed type is in the model before any
			// relationship or table mapping below touches it. A failure registering one type is
			// swallowed there and does not stop the rest.
			this.RegisterEntities(modelBuilder);

			// Optional one-to-many, so the Poblacion key is nullable, with cascade delete.
			// Deleting a Provincia removes its Poblaciones rather than leaving them with a null
			// key.
			modelBuilder.Entity<Provincia>().HasMany(x => x.Poblaciones).WithOptional(x => x.Provincia).WillCascadeOnDelete();
			// WithRequired makes the LineaCodigoCNAE foreign key non-nullable, so a line cannot
			// exist without its CodigoCNAE and is deleted with it.
			modelBuilder.Entity<CodigoCNAE>().HasMany(x => x.LineasCodigoCnae).WithRequired(x => x.CodigoCnae).WillCascadeOnDelete();
			// Continues the chain one level down: CodigoCNAE → LineaCodigoCNAE → PorcentajesCNAE,
			// so deleting a code cascades through its lines to their percentages.
			// ConfigureCodigoCnae declares this relationship again without WillCascadeOnDelete, so
			// both declarations must be kept in step when either changes.
			modelBuilder.Entity<LineaCodigoCNAE>().HasMany(x => x.PorcentajesCNAE).WithOptional(x => x.LineaCodigoCnae).WillCascadeOnDelete();

			// Deleting an Ocupacion removes its PorcentajesOcupacion.
			modelBuilder.Entity<Ocupacion>().HasMany(x => x.PorcentajesOcupacion).WithOptional(x => x.Ocupacion).WillCascadeOnDelete();

			// Declared without cascade here. ConfigureEmpresaLaboral declares the same
			// Centro–Convenios relationship with WillCascadeOnDelete, so the two must be kept
			// consistent.
			modelBuilder.Entity<Centro>().HasMany(x => x.Convenios).WithOptional(x => x.Centro);

			// GrupoTarifa cascades to its Limites. GrupoTarifaRegimenArtistas and
			// GrupoTarifaRegimenEmpleadosHogar on the next two lines link their limits without
			// WillCascadeOnDelete, so nothing here deletes those limits along with their group.
			modelBuilder.Entity<GrupoTarifa>().HasMany(x => x.Limites).WithOptional(x => x.GrupoTarifa).WillCascadeOnDelete();
			modelBuilder.Entity<GrupoTarifaRegimenArtistas>().HasMany(x => x.LimitesArtistas).WithOptional(x => x.GrupoTarifa);
			modelBuilder.Entity<GrupoTarifaRegimenEmpleadosHogar>().HasMany(x => x.LimitesEmpleadosHogar).WithOptional(x => x.GrupoTarifa);

			// PorcentajeIRPF owns two cascading collections, Lineas and MinoracionDiscapacitados,
			// and each owns a further cascading level (the next two lines). Deleting one
			// PorcentajeIRPF therefore removes two levels of rows on each branch.
			modelBuilder.Entity<PorcentajeIRPF>().HasMany(x => x.Lineas).WithOptional(x => x.PorcentajeIrpf).WillCascadeOnDelete();
			modelBuilder.Entity<PorcentajeIRPF>().HasMany(x => x.MinoracionDiscapacitados).WithOptional(x => x.PorcentajeIrpf).WillCascadeOnDelete();
			modelBuilder.Entity<MinoracionDiscapacitados>().HasMany(x => x.PuntosMinoracionPorPorcentajeDiscapacidad).WithOptional(x => x.MinoracionDiscapacitados).WillCascadeOnDelete();
			modelBuilder.Entity<LineaPorcentajeIRPF>().HasMany(x => x.PorcentajePorNumeroHijos).WithOptional(x => x.LineaPorcentajeIrpf).WillCascadeOnDelete();

			// Conceptos points back through Parent. Cascade means deleting a
			// ConceptosPagasGarantias removes its ConceptoPagasGarantias entries.
			modelBuilder.Entity<ConceptosPagasGarantias>().HasMany(x => x.Conceptos).WithOptional(x => x.Parent).WillCascadeOnDelete();
			// Each ConceptoPagasGarantias may reference one ConceptoSalarial through a nullable
			// key. WithMany() with no argument means ConceptoSalarial has no collection pointing
			// back, and no cascade is set on this link.
			modelBuilder.Entity<ConceptoPagasGarantias>().HasOptional(x => x.ConceptoSalarial).WithMany();

			// Deleting a Sueldo removes its Conceptos.
			modelBuilder.Entity<Sueldo>().HasMany(x => x.Conceptos).WithOptional(x => x.Sueldo).WillCascadeOnDelete();
			// Optional-to-optional one-to-one with Nomina as principal. The ReciboFiniquito side
			// holds the foreign key, stored in the column Nomina_Id2 instead of a convention name,
			// and it is deleted with its Nomina.
			modelBuilder.Entity<Nomina>().HasOptional(x => x.ReciboFiniquito).WithOptionalPrincipal().Map(x => x.MapKey("Nomina_Id2")).WillCascadeOnDelete();
			// Every Bonificaciones entry requires a Concepto. MapKey fixes the key column to
			// Concepto_Id, and cascade removes the entries with their Concepto. The next line
			// cascades further to each bonification's Lineas, so deleting a Concepto clears both
			// levels.
			modelBuilder.Entity<Concepto>().HasMany(x => x.Bonificaciones).WithRequired(y => y.Concepto).Map(x => x.MapKey("Concepto_Id")).WillCascadeOnDelete();
			modelBuilder.Entity<BonificacionNomina>().HasMany(x => x.Lineas).WithRequired(y => y.Bonificacion).WillCascadeOnDelete();

            // WithOptional() with no argument gives each child a nullable foreign key to Convenio,
            // with no navigation property back; EF names that column by convention. Deleting a
            // Convenio cascades to its ConceptosSalariales, GarantiasIt and PagasExtra.
            modelBuilder.Entity<Convenio>().HasMany(x => x.ConceptosSalariales).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Convenio>().HasMany(x => x.GarantiasIt).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Convenio>().HasMany(x => x.PagasExtra).WithOptional().WillCascadeOnDelete();

            // Explicit table names for ConvenioMaestro and ConvenioEmpresa, overriding the names
            // convention would give them.
            modelBuilder.Entity<ConvenioMaestro>().ToTable("ConveniosMaestro");
            modelBuilder.Entity<ConvenioEmpresa>().ToTable("ConveniosEmpresa");

            // Optional reference from a ConceptoSalarialTrabajador to its ConceptoSalarialMaestro,
            // with no collection on the master side and no cascade.
            modelBuilder.Entity<ConceptoSalarialTrabajador>().HasOptional(x => x.ConceptoSalarialMaestro).WithMany();

            // Deleting a GrupoCategoriaProfesionalArtista removes its
            // CategoriasProfesionalArtista.
            modelBuilder.Entity<GrupoCategoriaProfesionalArtista>().HasMany(x => x.CategoriasProfesionalArtista).WithOptional(x => x.GrupoCategoriaProfesionalArtista).WillCascadeOnDelete();

            // ParametroClockIn is also registered in RegisterEntities, which runs earlier. This
            // line fixes its table name to the singular class name.
            modelBuilder.Entity<ParametroClockIn>().ToTable("ParametroClockIn");

			// Each helper works only through modelBuilder, and none uses a value returned by
			// another.
			ConfigureTrabajador(modelBuilder);
			ConfigureCodigoCnae(modelBuilder);
			ConfigureCodigoCno(modelBuilder);
			ConfigureConvenioYCategoria(modelBuilder);
			ConfigureEmpresaLaboral(modelBuilder);
			ConfigureConceptoSalarialTrabajador(modelBuilder);
			ConfigurePrecision(modelBuilder);
		}

        /// <summary>
        /// Self-referencing many-to-many on ConceptoSalarialTrabajador. Parents and
        /// ConceptosAsociados are the two ends of one relationship, stored in the join table
        /// ConceptoSalarialTrabajadorAsociados.
        /// </summary>
        private static void ConfigureConceptoSalarialTrabajador(DbModelBuilder modelBuilder)
        {
			modelBuilder.Entity<ConceptoSalarialTrabajador>().HasMany(x => x.Parents)
				.WithMany(x => x.ConceptosAsociados)
				.Map(cl =>
				{
					// The left key belongs to the entity whose Parents collection is being
					// configured; the right key belongs to the parent. Example: if concept 7 lists
					// concept 3 in Parents, the join row is (ConceptoSalarialTrabajadorAsociado_Id
					// = 7, ConceptoSalarialTrabajadorPrincipal_Id = 3), and concept 3 sees 7 in
					// ConceptosAsociados.
					cl.MapLeftKey("ConceptoSalarialTrabajadorAsociado_Id");
					cl.MapRightKey("ConceptoSalarialTrabajadorPrincipal_Id");
					cl.ToTable("ConceptoSalarialTrabajadorAsociados");
				});

			// The property ImporteInformado is stored in the column Importe. Renaming the property
			// leaves the column name unchanged, while changing this string renames the column in
			// the model.
			modelBuilder.Entity<ConceptoSalarialTrabajador>().Property(x => x.ImporteInformado).HasColumnName("Importe");
		}

        /// <summary>
        /// Configures Categoria and the ConceptoSalarial types tied to it and to convenios: one
        /// owned collection, two one-way many-to-many links and one table name.
        /// </summary>
        private void ConfigureConvenioYCategoria(DbModelBuilder modelBuilder)
        {
            // Each PagasExtra entry requires its Categoria through a key EF names by convention,
            // has no navigation back, and is deleted with the Categoria.
            modelBuilder.Entity<Categoria>().HasMany(x => x.PagasExtra).WithRequired().WillCascadeOnDelete();

            // One-way many-to-many: only ConceptoSalarialCategoria has the collection. Each join
            // row holds the owning concept in the left column and the associated concept in the
            // right column.
            modelBuilder.Entity<ConceptoSalarialCategoria>().HasMany(x => x.ConceptosAsociados).WithMany().Map(m =>
            {
                m.MapLeftKey("ConceptoSalariaCategoria_Id");
                m.MapRightKey("ConceptoSalarialCategoriaAsociado_Id");
                m.ToTable("ConceptoSalarialCategoriaAsociados");
            });

            // Links each LineaAntiguedadCategoria to the ConceptoSalarialConvenio entries it
            // includes. One concept can be included by many lines, and the collection exists on
            // the line side only.
            modelBuilder.Entity<LineaAntiguedadCategoria>().HasMany(x => x.ConceptosIncluidos).WithMany().Map(cl =>
           {
               cl.MapLeftKey("LineaAntiguedadCategoria_Id");
               cl.MapRightKey("ConceptoSalarialConvenio_Id");
               cl.ToTable("LineaAntiguedadCategoriaConceptoSalarialConvenio");
           });

            // Fixes the table name for ConceptoSalarialConvenio.
            modelBuilder.Entity<ConceptoSalarialConvenio>().ToTable("ConceptosSalarialesConvenios");
        }

        /// <summary>
        /// EmpresaLaboral owns Centros, and each Centro owns eight child collections, all with
        /// nullable keys and cascade delete. Deleting an EmpresaLaboral therefore removes its
        /// centros and everything configured under them here.
        /// </summary>
        private static void ConfigureEmpresaLaboral(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<EmpresaLaboral>().HasMany(x => x.Centros).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.Domicilios).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.CuentasBanco).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.CreditosFormacionContinua).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.Variaciones).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.CondicionesCalculo).WithOptional().WillCascadeOnDelete();
            // Repeats the relationship declared in OnModelCreating, this time with cascade delete.
            modelBuilder.Entity<Centro>().HasMany(x => x.Convenios).WithOptional(x => x.Centro).WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.Representantes).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Centro>().HasMany(x => x.Departamentos).WithOptional().WillCascadeOnDelete();
            // DatosCalendario is configured here as well, although it sits outside the Centro tree
            // in this method. Its Festivos are deleted with it.
            modelBuilder.Entity<DatosCalendario>().HasMany(x => x.Festivos).WithOptional().WillCascadeOnDelete();
        }

        /// <summary>
        /// Adds each listed type to the model through Entity&lt;T&gt;(), which includes a type even
        /// when no DbSet property exposes it. Entity&lt;T&gt;() returns the same configuration
        /// object each time it is called for a type, so registering a type here and configuring it
        /// elsewhere is not a conflict. Each call has its own try/catch that discards any
        /// exception, so a type that fails to register is left out without notice and the next type
        /// is still attempted.
        /// </summary>
        private void RegisterEntities(DbModelBuilder modelBuilder)
        {
            try
            {
                modelBuilder.Entity<CodigoCNAE>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ClasificacionCNO>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<BaseCotizacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<MutuaAccidente>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<AgenciaINEM>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<AdministracionHacienda>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<PorcentajeIRPF>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ClausulaContrato>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Contrato>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Ocupacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConceptoCRA>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConceptoSalarial>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConceptosPagasGarantias>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<GrupoTarifa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<LimiteGrupoTarifa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Epigrafe>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoAnotacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                // Relationships for EmpresaLaboral, Centro and Trabajador are set in
                // ConfigureEmpresaLaboral and ConfigureTrabajador, which run after this method.
                modelBuilder.Entity<EmpresaLaboral>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Centro>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Trabajador>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConvenioEmpresa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConvenioMaestro>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<BonificacionImporte>();
            }
            catch (Exception)
            {
            }

            try
            {
                // The links from Nomina to DatosCalculoNomina and to ReciboFiniquito are declared
                // elsewhere in this class.
                modelBuilder.Entity<Nomina>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Concepto>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConceptoSalarialNomina>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConceptoAportacionEmpresa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<VariacionDiaYHora>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<VariacionPeriodoIT>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<VariacionConceptoSalarialTrabajador>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<VariacionSalariosTramitacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Prestamo>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Embargo>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ClavePercepcionIrpf>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<SubClavePercepcionIrpf>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Bonificacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConfiguracionSeguridadSocialGeneral>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoAtrasos>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Categoria>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<LugarAccidente>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoTrabajo>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ActividadFisica>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoActuacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FicheroSiltraLectura>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FicheroRNTBorrador>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FacturaProfesional>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<BloqueoDeProcesos>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<AcumuladoIRPF>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<DatosCalculoIRPF>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FicheroBasesEnviado>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FicheroBasesTrabajadorEnviado>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Profesional>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TitulacionAcademica>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Bonus>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<DatosAtraso>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<DatosLiquidacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<PlantillaEnlaceContable>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<EmpresaEnlaceContable>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<HistoricoAsientoContable>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FLCCreado>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<PlantillaVariacionMasiva>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<CreditoFormacionContinua>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TrabajadorBonificacionFormacionContinua>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TraspasoResultado>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<AFI>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FDI>();
            }
            catch (Exception)
            {
            }

            // This call is not wrapped in try/catch, so an exception here ends RegisterEntities
            // and propagates out of OnModelCreating. It also registers ZonaMaritima and makes
            // ZonasPesca a many-to-many with no inverse collection, using a join table named by
            // convention.
            modelBuilder.Entity<ZonaMaritima>().HasMany(x => x.ZonasPesca).WithMany();

            try
            {
                modelBuilder.Entity<Anotacion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ColumnaPlantilla>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<PlantillaListadoDeCalculos>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ProcedimientoERE>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<DatosCalendarioTrabajadorERE>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TrabajadorERE>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<PeriodoSuspReduc>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<HorarioReduccion>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<ConvenioSuscrito>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<Remesa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TransferenciaSEPA>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TrabajadorRemesa>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FormacionComplementaria>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FormacionComplementariaTrabajador>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<HRInfinity>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<HRInfinityAbsentismo>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<HRInfintiyCodeAbsentismo>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<FormatoNombreDocumentos>();
            }
            catch (Exception)
            {
            }

            try
            {
                // Also given an explicit table name in OnModelCreating, after this call.
                modelBuilder.Entity<ParametroClockIn>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<LineaCodigosOpenBudget>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoEmpleado>();
            }
            catch (Exception)
            {
            }

            try
            {
                modelBuilder.Entity<TipoNivel>();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Three-level tree ClasificacionCNO → GrupoCNO → CodigosCNO, each link optional with
        /// cascade, so deleting a classification removes its groups and their codes.
        /// </summary>
        private void ConfigureCodigoCno(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ClasificacionCNO>().HasMany(x => x.GruposCNO).WithOptional(x => x.ClasificacionCNO).WillCascadeOnDelete();
            modelBuilder.Entity<GrupoCNO>().HasMany(x => x.CodigosCNO).WithOptional(x => x.GrupoCNO).WillCascadeOnDelete();
        }

        /// <summary>
        /// Adds the CNAE links that are not declared inline in OnModelCreating.
        /// </summary>
        private void ConfigureCodigoCnae(DbModelBuilder modelBuilder)
        {
            // Repeats the relationship already set in OnModelCreating, here without
            // WillCascadeOnDelete.
            modelBuilder.Entity<LineaCodigoCNAE>().HasMany(x => x.PorcentajesCNAE).WithOptional(x => x.LineaCodigoCnae);
            // One-way many-to-many from ConfiguracionSeguridadSocial to LineaCodigoCNAE lines, not
            // to CodigoCNAE itself. Each link is one row of (ConfiguracionSeguridadSocial_Id,
            // LineaCodigoCNAE_Id).
            modelBuilder.Entity<ConfiguracionSeguridadSocial>()
                        .HasMany(x => x.CodigosCnae)
                        .WithMany()
                        .Map(cl =>
                        {
                            cl.MapLeftKey("ConfiguracionSeguridadSocial_Id");
                            cl.MapRightKey("LineaCodigoCNAE_Id");
                            cl.ToTable("ConfiguracionSeguridadSocialLineaCodigoCNAE");
                        });
        }

        /// <summary>
        /// Configures the graph under Trabajador: its Fichas and Deudas, the parts of each Ficha,
        /// the variation subtypes and their children, IRPF, contract and termination data, and the
        /// payroll calculation chain down to Nomina.
        /// </summary>
        private static void ConfigureTrabajador(DbModelBuilder modelBuilder)
        {
            // Trabajador owns its Fichas and Deudas with cascade, so deleting a Trabajador removes
            // them, and through the Ficha rules below, their parts too.
            modelBuilder.Entity<Trabajador>().HasMany(x => x.Fichas).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<Trabajador>().HasMany(x => x.Deudas).WithOptional(x => x.Trabajador).WillCascadeOnDelete();

            modelBuilder.Entity<Ficha>().HasMany(x => x.PagasExtra).WithOptional().WillCascadeOnDelete(true);
            // Each Datos part is an optional-to-optional one-to-one with Ficha as principal. The
            // part's table holds a nullable key to Ficha, and the part is deleted with its Ficha.
            // A Ficha can exist with any of these parts missing.
            modelBuilder.Entity<Ficha>().HasOptional(x => x.DatosIdentificacion).WithOptionalPrincipal().WillCascadeOnDelete(true);
            modelBuilder.Entity<Ficha>().HasOptional(x => x.DatosConceptosSalariales).WithOptionalPrincipal().WillCascadeOnDelete(true);
            modelBuilder.Entity<Ficha>().HasOptional(x => x.DatosContrato).WithOptionalPrincipal().WillCascadeOnDelete(true);
            modelBuilder.Entity<Ficha>().HasOptional(x => x.DatosIrpf).WithOptionalPrincipal().WillCascadeOnDelete(true);
            modelBuilder.Entity<Ficha>().HasOptional(x => x.DatosParametros).WithOptionalPrincipal().WillCascadeOnDelete(true);
            // Ficha.Variaciones is declared again, with the same settings, further down in this
            // method.
            modelBuilder.Entity<Ficha>().HasMany(x => x.Variaciones).WithOptional().WillCascadeOnDelete(true);

            // Each variation subtype gets its own explicit table name here and on the lines below.
            modelBuilder.Entity<VariacionDiaYHora>().ToTable("VariacionesDiaYHora");
            modelBuilder.Entity<VariacionDiaYHora>().HasMany(x => x.Dias).WithOptional().WillCascadeOnDelete();
            // ToTable returns the same entity configuration, so the chained HasOptional applies to
            // VariacionPeriodoIT. WithRequired makes ParteAccidente the dependent, which cannot
            // exist without its period and is deleted with it.
            modelBuilder.Entity<VariacionPeriodoIT>().ToTable("VariacionesPeridoIT").HasOptional(x => x.ParteAccidente).WithRequired().WillCascadeOnDelete();
            modelBuilder.Entity<VariacionPeriodoIT>().HasMany(x => x.DocumentosINSS).WithOptional().WillCascadeOnDelete();

            modelBuilder.Entity<VariacionConceptoSalarialTrabajador>().ToTable("VariacionesConceptoSalarialTrabajador");
            modelBuilder.Entity<VariacionSalariosTramitacion>().ToTable("VariacionesSalarioTramitacion");
            modelBuilder.Entity<VariacionSalariosTramitacion>().HasMany(x => x.BasesReguladoras).WithOptional().WillCascadeOnDelete();
            // Deleting a PagaExtraTrabajador removes its DiasDescuentoPagaExtra.
            modelBuilder.Entity<PagaExtraTrabajador>().HasMany(x => x.DiasDescuentoPagaExtra).WithOptional().WillCascadeOnDelete();

            // Logo is owned by DatosIdentificacion, with the key on the Logo side, and is deleted
            // with it.
            modelBuilder.Entity<DatosIdentificacion>().HasOptional(x => x.Logo).WithOptionalPrincipal().WillCascadeOnDelete();
            // Many DatosIdentificacion rows may point at one CodigoCNO. Cascade is switched off
            // explicitly, so deleting a CodigoCNO does not delete the DatosIdentificacion rows
            // that reference it.
            modelBuilder.Entity<DatosIdentificacion>().HasOptional(x => x.CodigoCNO).WithMany().WillCascadeOnDelete(false);

            // CausasAAplicar and ImportesFijosIrpf are owned by DatosIRPF and deleted with it.
            modelBuilder.Entity<DatosIRPF>().HasMany(x => x.CausasAAplicar).WithOptional().WillCascadeOnDelete();
            modelBuilder.Entity<DatosIRPF>().HasMany(x => x.ImportesFijosIrpf).WithOptional().WillCascadeOnDelete();

            // Each Bonificaciones entry requires its DatosContrato and is removed with it.
            modelBuilder.Entity<DatosContrato>().HasMany(x => x.Bonificaciones).WithRequired().WillCascadeOnDelete();
            // DatosBaja → DatosFiniquito → PagasExtrasPendientes: the finiquito is an optional
            // part of the baja data, the pending extra payments require their finiquito, and both
            // links cascade.
            modelBuilder.Entity<DatosBaja>().HasOptional(x => x.DatosFiniquito).WithOptionalPrincipal().WillCascadeOnDelete();
            modelBuilder.Entity<DatosFiniquito>().HasMany(x => x.PagasExtrasPendientes).WithRequired().WillCascadeOnDelete();

            // Every Trabajador requires an Empresa. Cascade means deleting that Empresa deletes
            // its Trabajadores and, through the rules above, their Fichas.
            modelBuilder.Entity<Trabajador>().HasRequired(x => x.Empresa).WithMany().WillCascadeOnDelete();

            // Payroll chain: a DatosCalculoNomina requires its FichaActiva, and a Nomina requires
            // its DatosCalculoNomina (next line), both with cascade. Deleting a Ficha therefore
            // removes its calculations and their Nominas, so a delete can run from a Trabajador's
            // Empresa all the way down to Nomina.
            modelBuilder.Entity<DatosCalculoNomina>().HasRequired(x => x.FichaActiva).WithMany().WillCascadeOnDelete(true);

            modelBuilder.Entity<Nomina>().HasRequired(x => x.DatosCalculoNomina).WithMany().WillCascadeOnDelete(true);

            // Same relationship and settings as declared earlier in this method.
            modelBuilder.Entity<Ficha>().HasMany(x => x.Variaciones).WithOptional().WillCascadeOnDelete(true);
            modelBuilder.Entity<DatosConceptosSalarialesTrabajador>().HasMany(x => x.ConceptosSalarialesTrabajador).WithOptional().WillCascadeOnDelete();

            // Calculation-to-variation links are many-to-many, so one variation can be used by
            // several calculations. Join table DatosCalculoNomina_Variaciones stores idcalculo for
            // the calculation and idvariacion for the variation.
            modelBuilder.Entity<DatosCalculoNomina>().HasMany(x => x.Variaciones)
                                                     .WithMany()
                                                     .Map(x => x.ToTable("DatosCalculoNomina_Variaciones")
                                                                .MapLeftKey("idcalculo")
                                                                .MapRightKey("idvariacion"));
            // Same pattern for the salary concepts taken into a calculation, keyed by idcalculo
            // and idconcepto.
            modelBuilder.Entity<DatosCalculoNomina>().HasMany(x => x.ConceptosSalariales)
                                                     .WithMany()
                                                     .Map(x => x.ToTable("DatosCalculoNomina_ConceptosSalarialesTrabajador")
                                                                .MapLeftKey("idcalculo")
                                                                .MapRightKey("idconcepto"));
            // ImportesPagaExtra and ImportesPeriodoIT belong to the calculation: their key is
            // required and they are deleted with it.
            modelBuilder.Entity<DatosCalculoNomina>().HasMany(x => x.ImportesPagaExtra).WithRequired().WillCascadeOnDelete();
            modelBuilder.Entity<DatosCalculoNomina>().HasMany(x => x.ImportesPeriodoIT).WithRequired().WillCascadeOnDelete();
            // Optional references with cascade. Deleting the referenced EmpresaLaboral deletes its
            // Sueldos and, by the rule in OnModelCreating, their Conceptos; deleting a Trabajador
            // deletes its Tramos.
            modelBuilder.Entity<Sueldo>().HasOptional(x => x.EmpresaLaboral).WithMany().WillCascadeOnDelete(true);
            modelBuilder.Entity<Tramo>().HasOptional(x => x.Trabajador).WithMany().WillCascadeOnDelete(true);
        }

        /// <summary>
        /// Sets precision 18 with scale 6 on two CotizacionRegimenMar decimal properties, replacing
        /// Entity Framework's default of 18,2. For example, 0.123456 keeps all six decimals, which
        /// the default would cut to two. At most 12 digits can sit before the decimal point.
        /// </summary>
        private void ConfigurePrecision(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CotizacionRegimenMar>().Property(c => c.GrupoIIA).HasPrecision(18, 6);
            modelBuilder.Entity<CotizacionRegimenMar>().Property(c => c.GrupoIII).HasPrecision(18, 6);
        }
    }
}
