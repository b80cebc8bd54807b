using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        /// <summary>
        /// Copies only the leave, holiday and excedencia fields from the server agreement onto the
        /// client agreement; nothing else in the client agreement is touched.
        /// </summary>
        static private void AddDiasPermiso(ConvenioMaestro convenioServer, ConvenioMaestro convenioClient)
        {
            convenioClient.DiasPorMatrimonio = convenioServer.DiasPorMatrimonio;
            convenioClient.DiasPorHijo = convenioServer.DiasPorHijo;
            convenioClient.DiasCambioDomicilio = convenioServer.DiasCambioDomicilio;
            convenioClient.DiasVacaciones = convenioServer.DiasVacaciones;
            convenioClient.TipoDiaVacaciones = convenioServer.TipoDiaVacaciones;
            convenioClient.DiasEnfermedadFamiliarPrimerGrado = convenioServer.DiasEnfermedadFamiliarPrimerGrado;
            convenioClient.DiasEnfermedadFamiliarSegundoGrado = convenioServer.DiasEnfermedadFamiliarSegundoGrado;
            convenioClient.DiasDefuncionFamiliarPrimerGrado = convenioServer.DiasDefuncionFamiliarPrimerGrado;
            convenioClient.DiasDefuncionFamiliarSegundoGrado = convenioServer.DiasDefuncionFamiliarSegundoGrado;
            convenioClient.MesesExcedencia = convenioServer.MesesExcedencia;
        }
        private ConvenioSeguridadSocial GetOrCreateConvenioSeguridadSocial(string nombre, string codigoSS)
        {
            // Looks a social-security agreement up by its code only; the name is used just when a
            // new one has to be created, so an existing agreement keeps its stored name.
            var convenio = RepositoryFactory.GetAll<ConvenioSeguridadSocial>().Where(x => x.Codigo == codigoSS).FirstOrDefault();
            if (convenio == null)
            {
                convenio = ConvenioFactory.CreateConvenioSS(nombre, codigoSS);
                RepositoryFactory.SaveOrUpdate(convenio);
                // After saving, the method calls itself to read the agreement back from the
                // repository. If that lookup still finds nothing for the code, it will create and
                // save again on each call and never return.
                convenio = GetOrCreateConvenioSeguridadSocial(nombre, codigoSS);
            }
            return convenio;
        }
        private void AddConceptosSalariales(Convenio convenioNuevo, 
            Convenio convenioExistente, 
            IList<ConceptoSalarialWebConvenioRelacionDto> conceptosRelacionServer = null, 
            IList<ConceptoSalarialConvenioRelacionDto> conceptosRelacionClient = null, 
            Convenio convenioMaestro = null, 
            bool actualizarDatosConvenioMaestroNoInformadosConvenioCentro = false)
        {
            // Si se crea como clon
            if (convenioMaestro != null)
                ConveniosCloner.CloneConceptosSalariales(convenioMaestro, convenioNuevo);

            // Read once, so every lookup below works on the same master list.
            var conceptosMaestro = ConceptosMaestro;
            
            ConceptoSalarial concepto;

            // Si se crea como clon de convenio base
            if (conceptosRelacionServer != null)
            {
                // Se mira la relacion conceptos de web con centro (servidor)
                foreach (var conceptoRelacion in conceptosRelacionServer)
                {
                    if (conceptoRelacion.Concepto != null)
                    {
                        concepto = conceptosMaestro.Where(x => x.Codigo == conceptoRelacion.Concepto.Codigo).FirstOrDefault();
                        if (concepto != null)
                        {
                            AddConceptoSalarial(convenioNuevo,
                                concepto,
                                 conceptoRelacion.CodigoWebExterno,
                                 conceptoRelacion.DescripcionWebExterno
                            );
                        }
                    }
                }
            }
            // Si se ha modificado por el cliente
            if (conceptosRelacionClient != null)
            {
                
                // En el caso del cliente la relacion que recibe lo hace con el id ya generado en el centro
                foreach (var conceptoRelacion in conceptosRelacionClient)
                {
                    // Se mira la relacion
                    if (conceptoRelacion.ConceptoRelacion != null)
                    {
                        // Client mappings arrive with the id already generated in the centre, so
                        // they are first matched against the items of the existing agreement.
                        concepto = convenioExistente.ConceptosSalariales.Where(x => x.Codigo == conceptoRelacion.ConceptoRelacion.Codigo).FirstOrDefault();
                        if (concepto != null) // Si existe ya el convenio con el id generado (si las correspondencias a modificar en el convenio centro se hace una tras otra el ConceptoSS será null y por tanto deberá buscar por el código)
                        {
                            AddConceptoSalarial(convenioNuevo, concepto, conceptoRelacion.ConceptoOrigen.CodigoWebExterno, conceptoRelacion.ConceptoRelacion.Descripcion);
                        }
                        else // Si no existe es que el concepto es nuevo
                        {
                            // Se busca en el maestro, si esta es que viene de web
                            concepto = conceptosMaestro.Where(x => x.Codigo == conceptoRelacion.ConceptoRelacion.Codigo).FirstOrDefault();
                            // When the related code gives no match, the master items are searched by
                            // the server concept's code. If neither search matches, a null item is
                            // passed on to AddConceptoSalarial.
                            if (concepto == null)
                            {
                                // Se busca por el código del concepto de origen, estos conceptos vienen de la relación con el convenio base del centro
                                concepto = conceptosMaestro.Where(x => x.Codigo == conceptoRelacion.ConceptoOrigen.Codigo).FirstOrDefault();
                                
                                
                            }
                            // For new items the code and the description are both taken from
                            // ConceptoOrigen; for existing items the description comes from
                            // ConceptoRelacion.
                            AddConceptoSalarial(convenioNuevo, concepto, conceptoRelacion.ConceptoOrigen.CodigoWebExterno, conceptoRelacion.ConceptoOrigen.Descripcion);

                        }
                    }
                }
            }

            // Si no se han mirado todos los conceptos que tiene el convenio base
            // Se añaden
            if ((convenioMaestro != null) && actualizarDatosConvenioMaestroNoInformadosConvenioCentro)
            {
                // ToList takes a snapshot, so the items added to the new agreement in this loop do
                // not change the sequence being iterated.
                foreach (var conceptoConvenio in convenioMaestro.ConceptosSalariales.ToList())
                {
                    // A base item is copied only when no item with the same master concept code
                    // is already present, so items mapped from the web or by the user win over the
                    // base ones.
                    if (!convenioNuevo.ConceptosSalariales.ToList().Any(x => x.Codigo == conceptoConvenio.Codigo))
                    {
                        AddConceptoSalarial(convenioNuevo, conceptoConvenio);
                    }
                }
            }

            // The mandatory general items are added last, so they only fill gaps left by the clone
            // and the mappings and never duplicate an item already present.
            AddConceptosGeneralesConvenio(convenioNuevo);
        }
        private void AddConceptosGeneralesConvenio(Convenio convenioNuevo)
        {
            var conceptosObligatorios = GetConceptosGeneralesConvenio();
            foreach (var concepto in conceptosObligatorios)
            {
                // Duplicates are detected by the master concept code, the same key used for the
                // base items.
                if (!convenioNuevo.ConceptosSalariales.Any(x => x.Codigo == concepto.Codigo))
                {
                    AddConceptoSalarial(convenioNuevo, concepto);
                }
            }
        }
    }
}
