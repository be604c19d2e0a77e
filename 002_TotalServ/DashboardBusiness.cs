/*
 * Builds the tank dashboard in two steps. GetDashboardTanques reads the list of tanks through the
 * TG connection, then calls GetDashboardTGral once for each tank to load that tank's general
 * detail.
 */
using System;
using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class DashboardBusiness
    {
        string ConnectionStringCentral;
        string ConnectionStringTG;
        public DataRepository DataRepository { get; set; }
        public DashboardRepository DashboardRepository { get; set; }

        public DashboardBusiness()
        {
            DataRepository = new DataRepository();
            DashboardRepository = new DashboardRepository();
        }

        /// <summary>
        /// Results keep the order of the tank list. Three tanks cost four repository calls in all,
        /// and an empty tank list returns an empty result.
        /// </summary>
        public List<DashboardGral> GetDashboardTanques()
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            var tanques = DashboardRepository.GetDashboardTanquesGral(ConnectionStringTG);
            List<DashboardGral> detalleTanques = new List<DashboardGral>();

            foreach (Dashboard tanque in tanques)
            {
                detalleTanques.Add(GetDashboardTGral(tanque.CodGas, tanque.NroTanque));
            }
            return detalleTanques;
        }

        public DashboardGral GetDashboardTGral(int CodGas, int NroTanque)
        {
            ConnectionStringTG = DataRepository.ConexionTG();
            DashboardGral dashboard = new DashboardGral();
            // The catch rethrows with a bare throw, so any repository exception reaches the caller
            // with its original stack trace and nothing is returned.
            try
            {
                dashboard = DashboardRepository.GetDashboardGral(ConnectionStringTG, CodGas, NroTanque);
            }
            catch (Exception)
            {
                throw;
            }

            return dashboard;
        }

    }
}
