/*
 * Sales-report layer: every public method reads the TG connection string from DataRepository and
 * passes it, with the caller's date range and filters, to one VentasRepository method. Each
 * returns that repository list unchanged. No dates or filters are checked here; fechaInicial and
 * fechaFinal are strings, so their expected format is set by the repository.
 */
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Total.Data;
using Total.Models;
using Total.Models.Reportes;


namespace Total.Business
{
    public class VentasBusiness
    {
        #region Propiedades y Constructor

        public DataRepository DataRepository { get; set; }
        /// <summary>
        /// Every report method below goes through this repository.
        /// </summary>
        public VentasRepository VentasRepository { get; set; }
        string ConnectionStringCentral = string.Empty;
        /// <summary>
        /// Reassigned at the start of each method before the repository call.
        /// </summary>
        string ConnectionStringTG = string.Empty;
        public VentasBusiness()
        {
            DataRepository = new DataRepository();
            VentasRepository = new VentasRepository();
        }

        #endregion

        /// <summary>
        /// Sales by station and date for one station over the given range.
        /// </summary>
        public List<VentasEstacionFecha> GetVentasEstacionFecha(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasEstacionFecha(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        /// <summary>
        /// tipo is forwarded as an int without any range check.
        /// </summary>
        public List<VentasCredito> GetVentasCredito(string fechaInicial, string fechaFinal, int tipo) 
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasCredito(ConnectionStringTG, fechaInicial, fechaFinal, tipo);
        }

        public List<VentasFormaPago> GetVentasFormaPago(string fechaInicial, string fechaFinal)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasFormaPago(ConnectionStringTG, fechaInicial, fechaFinal);
        }

        /// <summary>
        /// Forwards the range and station to GetTickVales.
        /// </summary>
        public List<TickVales> GetTickVales(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetTickVales(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        public List<GastosAEstacion> GetGastosAEstacion(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetGastosAEstacion(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        /// <summary>
        /// Forwards the range and station to GetVentasMasCien.
        /// </summary>
        public List<VentasMasCien> GetVentasMasCien(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasMasCien(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<ConceptosValores> GetConceptosValores(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetConceptosValores(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        /// <summary>
        /// Forwards to GetConceptosValoresTotalizado, whose name differs from this method's name.
        /// </summary>
        public List<ConceptosValores> GetConceptosValoresTotalizados(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetConceptosValoresTotalizado(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        /// <summary>
        /// Tipo is forwarded unchanged along with the range and station.
        /// </summary>
        public List<VentasClientes> GetVentasClientes(string fechaInicial, string fechaFinal, int gasolinera, int Tipo)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasClientes(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, Tipo);
        }

        /// <summary>
        /// producto is forwarded as a plain int filter together with the station and range.
        /// </summary>
        public List<VentasVsDespachos> GetVentasVsDespachos(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasVsDespachos(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        /// <summary>
        /// Unlike TabuladorBusiness.GetVentasFormaPag, this version has no turno or isla filter.
        /// </summary>
        public List<VentasFormaPagoTotalizado> GetVentasFormaPag(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasFormaPagoTotalizado(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        
        /// <summary>
        /// Forwards to GetVentasFormaPagoProductos.
        /// </summary>
        public List<VentasFormaPagoProductos> GetVentasFormaPagProducto(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasFormaPagoProductos(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        /// <summary>
        /// Forwards to GetVentasFormaPagoDeta.
        /// </summary>
        public List<VentasFormaPagoDetalle> GetVentasFormaPagDeta(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasFormaPagoDeta(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        /// <summary>
        /// unidad is passed as a string to GetVentasCombProd; no value is checked here.
        /// </summary>
        public List<VentasCombustibleProductosDetalle> GetVentasProdCombDetalle(string fechaInicial, string fechaFinal, int gasolinera, string unidad)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasCombProd(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, unidad);
        }

        /// <summary>
        /// Forwards to GetConceptosVManual.
        /// </summary>
        public List<VentasManuales> GetConceptosManual(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetConceptosVManual(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        /// <summary>
        /// Forwards the range and station to GetVentasFacturas.
        /// </summary>
        public List<VentasFacturas> GetVentasFacturas(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return VentasRepository.GetVentasFacturas(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }
    }
}
