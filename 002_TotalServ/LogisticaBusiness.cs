using System.Collections.Generic;
using Total.Models;
using Total.Data;

namespace Total.Business
{
    public class LogisticaBusiness
    {
        public DataRepository DataRepository { get; set; }
        public LogisticaRepository LogisticaRepository { get; set; }

        private string ConnectionSringCentral;
        private string ConnectionSringTG;

        public LogisticaBusiness()
        {
            DataRepository = new DataRepository();
            LogisticaRepository = new LogisticaRepository();
        }


        public List<Logistica> GetLogisticaVen(string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticas(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto, turno);
        }

        public List<LogisticaTotales> GetLogisticaVenTotal(string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotal(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, turno);
        }

        public List<LogisticaTotales> GetLogisticaVenTotalope(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalOperador(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera);
        }

        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalca(string fechaInicial, string fechaFinal, int gasolinera, int productotmr, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalCat(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, productotmr, turno);
        }

        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalcaTSP(string fechaInicial, string fechaFinal, int gasolinera, int productotsp, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalCatTSP(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, productotsp, turno);
        }

        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalcaDS(string fechaInicial, string fechaFinal, int gasolinera, int productods, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalCatDS(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, productods, turno);
        }

        public List<ConsolidoPeriodoMssProducto> GetLogisticaVenTotalcaPRODUCTO(string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalCatPRODUCTO(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto, turno);
        }

        public List<LogisticaTotalesProducto> GetLogisticaVenTotalpro(string fechaInicial, string fechaFinal)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalProdu(ConnectionSringTG, fechaInicial, fechaFinal);
        }

        public List<LogisticaCompras> GetLogisticasCompraspr(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasCompras(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<ConsolidoPeriodo> GetLogisticaVenTotalPeriodo(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodo(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        public List<ConsolidoPeriodoMss> GetLogisticaVenTotalPeriodoM(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMs(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        public List<ConsolidoPeriodoMss> GetLogisticaVenTotalPeriodoMTOTALIZADO(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMsTOTALIZADO(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoMTOTALIZADOTM(string fechaInicial, string fechaFinal, int turno, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMsTOTALIZADOTM(ConnectionSringTG, fechaInicial, fechaFinal, turno, producto);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoM3(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotmr)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMs3(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera, productotmr);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodotsp(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotsp)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodotsp(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera, productotsp);
        }

        public List<ConsolidoSemanal> GetLogisticaVenZona(string fechaInicial, string fechaFinal, int turno, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasSemanal(ConnectionSringTG, fechaInicial, fechaFinal, turno, producto);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoDS(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productods)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoDS(ConnectionSringTG, fechaInicial, fechaFinal, turno, gasolinera, productods);
        }



        public List<LogisticaCaratula> GetLogisticaVenCaratula(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasCaratula(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }


        public List<LogisticaCaratulaTotalizado> GetLogisticaVenCaratulaTotalizado(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasCaratulaTotalizado(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<LogisticaCaratula> GetLogisticaVenCaratulaDiferencia(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetLogisticasCaratulaDiferencia(ConnectionSringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<InventariosTanques> GetInventariosTanq(string fechaInicial, int gasolinera)
        {
            ConnectionSringTG = DataRepository.ConexioTG();
            return LogisticaRepository.GetInventarioTan(ConnectionSringTG, fechaInicial, gasolinera);
        }
    }
}
