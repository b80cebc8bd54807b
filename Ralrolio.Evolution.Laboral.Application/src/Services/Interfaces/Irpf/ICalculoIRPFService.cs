using System;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf {
	/// <summary>
	/// Service with CRUD operations over the DatosCalculoIRPF Entity
	/// </summary>
	public interface ICalculoIRPFService : IBaseService<DatosCalculoIRPFDto> {
		/// <summary>
		/// Handlers have the NominasServiceDelegates.IRPFCalculado signature. As with any .NET
		/// event, handlers run one after another on the thread that raises the event, in
		/// subscription order. An exception thrown by one handler reaches the code that raised the
		/// event and stops the remaining handlers from running. The service holds a reference to
		/// every subscriber until it unsubscribes. A subscriber with a shorter life than the
		/// service instance should therefore detach its handler when it is done, or it stays
		/// reachable and keeps receiving calls. Several CalculateIRPF overloads and
		/// CalculateIRPFAutomatico live on the same service, so a handler should not assume which
		/// of them triggered the notification.
		/// </summary>
		event NominasServiceDelegates.IRPFCalculado OnIRPFCalculado;
		/// <summary>
		/// Calculates the irpf
		/// </summary>
		/// <param name="trabajador">Trabajador que se esta editando</param>
		/// <param name="periodo">Periodo de la nomina</param>
		/// <param name="calculoFiniquito">Calculo de las datos de finiquito si es un calculo de finiquito</param>
		/// <param name="recalculoPagas">Forma de cálculo de IRFP en el caso de las pagas</param>
		void CalculateIRPFAutomatico(BaseDto trabajador, DateTime periodo, CalculoFiniquitos calculoFiniquito = null, bool recalculoPagas = false);

		/// <summary>
		/// Calculates the irpf
		/// </summary>
		/// <param name="trabajador">Trabajador que se esta editando</param>
		/// <param name="periodo">Periodo de la nomina</param>
		/// <param name="actualizarNuevoIRPFCalculado">Actualizar el nuevo importe calculado</param>
		/// <param name="calculoIRPFConRegularizacion">Si va a realizar el cálculo con regularización</param>
		/// <param name="causasAAplicar">Causas a aplicar en el cálculo de regularización</param>
		TrabajadorListadoDto CalculateIRPF(TrabajadorListadoDto trabajador, DateTime periodo, bool actualizarNuevoIRPFCalculado, bool calculoIRPFConRegularizacion, ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar);

		/// <summary>
		/// Metodo para obtener la ficha del trabajador
		/// </summary>
		FichaDto GetFicha(int idFicha);

		/// <summary>
		/// Obtiene la empresa a la que pertenece el trabajador
		/// </summary>
		EmpresaDto GetEmpresaDeTrabajador(int idTrabajador);

		/// <summary>
		/// Metodo que obtiene lo que hay que asignar a la variable CalculoAutomaticoPrivate
		/// </summary>
		/// <param name="centro">Centro del trabajador obtenido de la ficha</param>
		bool GetSiCalculoAutomaticoIRPF(TrabajadorCentroDto centro);

		/// <summary>
		/// Metodo que calcula el IRPF
		/// </summary>
		/// <param name="trabajador">Trabajador en concreto para el que se realiza el cálculo</param>
		/// <param name="ficha">Ficha en concreto</param>
		/// <param name="mes">Mes para el que se realiza el cálculo</param>
		/// <param name="anyo">Anyo para el que se realiza el cálculo</param>
		/// <param name="datosParaCalculoIRPF">Datos para el cálculo</param>
		/// <param name="guardarHistorico">Determina si hay que guardar el cálculo realizado, por defecto false</param>
		/// <param name="causasRegularizacion">Si se ha indicado que se aplique regularización, las causas a aplicar</param>
		/// <returns>Devuelve la cantidad total a aplicar en el mes indicado como Pts</returns>
		decimal CalculateIRPF(TrabajadorDto trabajador, FichaDto ficha, int mes, int anyo, DatosParaCalculoIRPF datosParaCalculoIRPF, bool guardarHistorico = false, ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasRegularizacion = null);

		/// <summary>
		/// Obtiene los datos del cálculo IRPF en el mes anterior pasado de entrada
		/// </summary>
		/// <param name="mes">Mes para el que se busca su previa</param>
		/// <param name="anyo">Año para el que se busca su previa</param>
		/// <param name="trabajadorId">Id del trabajador</param>
		/// <param name="fichaId">Id de la ficha</param>
		/// <returns>DatosCalculoIRPF del mes anterior, si no se encuentra devuelve null</returns>
		DatosCalculoIRPFDto GetDatosCalculoIRPFAnterior(int mes, int anyo, int trabajadorId, int fichaId);

		/// <summary>
		/// Determina si el cálculo IRPF ya se ha realizado en el mes pasado de entrada
		/// </summary>
		/// <param name="mes">Mes para el que se busca su previa</param>
		/// <param name="anyo">Año para el que se busca su previa</param>
		/// <param name="fichaId">Id de la ficha</param>
		/// <returns>Se ha calculado o no</returns>
		bool ImporteIrpfYaCalculado(int mes, int anyo, int fichaId);

		/// <summary>
		/// Determina si el trabajador tiene retribuciones anteriores (por pagar)
		/// </summary>
		/// <param name="mes">Mes</param>
		/// <param name="ejercicio">Ejercicio</param>
		/// <param name="trabajadorId">Id del trabajador</param>
		bool TieneRetribucionesAnteriores(int mes, int ejercicio, int trabajadorId);

		/// <summary>
		/// Determina si un importe IRPF calculado en nomina tiene calculos asociados con tipo diferente a automático en el mes/anyo actual
		/// </summary>
		/// <param name="mes">Mes actual</param>
		/// <param name="anyo">Año actual</param>
		/// <param name="trabajadorId">Id del trabajador</param>
		/// <param name="fichaId">Id de la ficha</param>
		bool TieneDatosCalculoIRPFMesActual(int mes, int anyo, int trabajadorId, int fichaId);

		/// <summary>
		/// Determina si el cálculo se ha realizado con cambio de tipo de cálculo regularización
		/// </summary>
		/// <param name="mes">Mes actual</param>
		/// <param name="anyo">Año actual</param>
		/// <param name="trabajadorId">Id del trabajador</param>
		/// <param name="fichaId">Id de la ficha</param>
		bool TieneDatosCalculoIRPFConCambioLegislacion(int mes, int anyo, int trabajadorId, int fichaId);

		/// <summary>
		/// Elimina los datos de calculo IRPF pasados por parametros
		/// </summary>
		/// <param name="datosCalculoIrpfs">Datos calculo IRPF a eliminar</param>
		void Delete(IQueryable<DatosCalculoIRPF> datosCalculoIrpfs);
	}
}
