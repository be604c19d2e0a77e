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
        public VentasRepository VentasRepository { get; set; }
        string ConnectionSringCentral = string.Empty;
        string ConnectionSringTG = string.Empty;
        public VentasBusiness()
        {
            DataRepository = new DataRepository();
            VentasRepository = new VentasRepository();
        }

        #endregion

        public List<VentasEstacionFecha> GetVentasEstacionFecha(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasEstacionFecha(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<VentasCredito> GetVentasCredito(string fechaInicial, string fechaFinal, int tipo) 
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasCredito(ConnectionSringTG, fechaInicial, fechaFinal, tipo);
        }

        public List<VentasFormaPago> GetVentasFormaPago(string fechaInicial, string fechaFinal)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasFormaPago(ConnectionSringTG, fechaInicial, fechaFinal);
        }

        public List<TickVales> GetTickVales(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetTickVales(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        public List<GastosAEstacion> GetGastosAEstacion(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetGastosAEstacion(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<VentasMasCien> GetVentasMasCien(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasMasCien(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<ConceptosValores> GetConceptosValores(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetConceptosValores(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<ConceptosValores> GetConceptosValoresTotalizados(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetConceptosValoresTotalizado(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        public List<VentasClientes> GetVentasClientes(string fechaInicial, string fechaFinal, int gasolinera, int Tipo)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasClientes(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, Tipo);
        }

        public List<VentasVsDespachos> GetVentasVsDespachos(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasVsDespachos(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<VentasFormaPagoTotalizado> GetVentasFormaPag(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasFormaPagoTotalizado(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        
        public List<VentasFormaPagoProductos> GetVentasFormaPagProducto(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasFormaPagoProductos(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<VentasFormaPagoDetalle> GetVentasFormaPagDeta(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasFormaPagoDeta(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<VentasCombustibleProductosDetalle> GetVentasProdCombDetalle(string fechaInicial, string fechaFinal, int gasolinera, string unidad)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasCombProd(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, unidad);
        }

        public List<VentasManuales> GetConceptosManual(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetConceptosVManual(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }
        
        public List<VentasFacturas> GetVentasFacturas(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return VentasRepository.GetVentasFacturas(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }
    }
}
