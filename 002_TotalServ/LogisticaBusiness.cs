/*
 * Pass-through layer for logistics sales, purchase, cover-sheet and tank-inventory reports. Each
 * method reads the connection string from DataRepository into the shared ConnectionStringTG field
 * and forwards its arguments, in order, to one LogisticaRepository method, returning that method's
 * list unchanged. Dates arrive as strings and are never parsed here, so their format is whatever
 * the repository expects.
 */
using System.Collections.Generic;
using Total.Models;
using Total.Data;

namespace Total.Business
{
    public class LogisticaBusiness
    {
        public DataRepository DataRepository { get; set; }
        public LogisticaRepository LogisticaRepository { get; set; }

        private string ConnectionStringCentral;
        private string ConnectionStringTG;

        /// <summary>
        /// Both collaborators are created here; the connection string is fetched per call rather
        /// than at construction.
        /// </summary>
        public LogisticaBusiness()
        {
            DataRepository = new DataRepository();
            LogisticaRepository = new LogisticaRepository();
        }


        /// <summary>
        /// Filters by station, product and shift between the two dates.
        /// </summary>
        public List<Logistica> GetLogisticaVen(string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticas(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto, turno);
        }

        /// <summary>
        /// Like GetLogisticaVen but with no product argument, returning totals per station and
        /// shift.
        /// </summary>
        public List<LogisticaTotales> GetLogisticaVenTotal(string fechaInicial, string fechaFinal, int gasolinera, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotal(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, turno);
        }

        /// <summary>
        /// Takes only dates and station; the shift and product filters are absent.
        /// </summary>
        public List<LogisticaTotales> GetLogisticaVenTotalope(string fechaInicial, string fechaFinal, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalOperador(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera);
        }

        /// <summary>
        /// The three catalog variants take the same argument shape and differ only in which
        /// repository query and product argument they use.
        /// </summary>
        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalca(string fechaInicial, string fechaFinal, int gasolinera, int productotmr, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalCat(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, productotmr, turno);
        }

        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalcaTSP(string fechaInicial, string fechaFinal, int gasolinera, int productotsp, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalCatTSP(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, productotsp, turno);
        }

        public List<LogisticaTotalesCatalogo> GetLogisticaVenTotalcaDS(string fechaInicial, string fechaFinal, int gasolinera, int productods, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalCatDS(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, productods, turno);
        }

        /// <summary>
        /// Returns ConsolidoPeriodoMssProducto rows, unlike the other catalog variants that return
        /// LogisticaTotalesCatalogo.
        /// </summary>
        public List<ConsolidoPeriodoMssProducto> GetLogisticaVenTotalcaPRODUCTO(string fechaInicial, string fechaFinal, int gasolinera, int producto, int turno)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalCatPRODUCTO(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto, turno);
        }

        /// <summary>
        /// The only report filtered by dates alone, with no station, shift or product.
        /// </summary>
        public List<LogisticaTotalesProducto> GetLogisticaVenTotalpro(string fechaInicial, string fechaFinal)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalProdu(ConnectionStringTG, fechaInicial, fechaFinal);
        }

        /// <summary>
        /// Purchases for a station and product, with no shift argument.
        /// </summary>
        public List<LogisticaCompras> GetLogisticasCompraspr(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasCompras(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        /// <summary>
        /// Here shift comes before station, matching the repository's parameter order rather than
        /// the order used by the earlier methods.
        /// </summary>
        public List<ConsolidoPeriodo> GetLogisticaVenTotalPeriodo(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodo(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        public List<ConsolidoPeriodoMss> GetLogisticaVenTotalPeriodoM(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMs(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        /// <summary>
        /// Same arguments as GetLogisticaVenTotalPeriodoM, sent to the totalized query.
        /// </summary>
        public List<ConsolidoPeriodoMss> GetLogisticaVenTotalPeriodoMTOTALIZADO(string fechaInicial, string fechaFinal, int turno, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMsTOTALIZADO(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera);
        }

        /// <summary>
        /// Takes a product instead of a station, so results are not limited to one station by this
        /// method.
        /// </summary>
        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoMTOTALIZADOTM(string fechaInicial, string fechaFinal, int turno, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMsTOTALIZADOTM(ConnectionStringTG, fechaInicial, fechaFinal, turno, producto);
        }

        /// <summary>
        /// Period queries for the three product groups share one row type and differ in the product
        /// argument name and the query called.
        /// </summary>
        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoM3(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotmr)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoMs3(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera, productotmr);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodotsp(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productotsp)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodotsp(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera, productotsp);
        }

        /// <summary>
        /// Despite its name, it calls the weekly query with shift and product and no station.
        /// </summary>
        public List<ConsolidoSemanal> GetLogisticaVenZona(string fechaInicial, string fechaFinal, int turno, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasSemanal(ConnectionStringTG, fechaInicial, fechaFinal, turno, producto);
        }

        public List<ConsolidoPeriodoMss3> GetLogisticaVenTotalPeriodoDS(string fechaInicial, string fechaFinal, int turno, int gasolinera, int productods)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasTotalPeriodoDS(ConnectionStringTG, fechaInicial, fechaFinal, turno, gasolinera, productods);
        }



        /// <summary>
        /// The three cover-sheet calls take the same four arguments and differ in the query used
        /// and, for the totalized one, the row type.
        /// </summary>
        public List<LogisticaCaratula> GetLogisticaVenCaratula(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasCaratula(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }


        public List<LogisticaCaratulaTotalizado> GetLogisticaVenCaratulaTotalizado(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasCaratulaTotalizado(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        public List<LogisticaCaratula> GetLogisticaVenCaratulaDiferencia(string fechaInicial, string fechaFinal, int gasolinera, int producto)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetLogisticasCaratulaDiferencia(ConnectionStringTG, fechaInicial, fechaFinal, gasolinera, producto);
        }

        /// <summary>
        /// Tank inventory uses a single date and a station.
        /// </summary>
        public List<InventariosTanques> GetInventariosTanq(string fechaInicial, int gasolinera)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            return LogisticaRepository.GetInventarioTan(ConnectionStringTG, fechaInicial, gasolinera);
        }
    }
}
