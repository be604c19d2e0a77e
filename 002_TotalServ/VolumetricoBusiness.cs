/*
 * Lists pending volumetric records by passing a connection string from DataRepository to
 * VolumetricoRepository.
 */
using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class VolumetricoBusiness
    {
        #region Propiedades y Constructor

        public DataRepository DataRepository { get; set; }
        public VolumetricoRepository VolumetricoRepository { get; set; }
        string ConnectionStringCentral = string.Empty;
        string ConnectionStringTG = string.Empty;
        public VolumetricoBusiness()
        {
            DataRepository = new DataRepository();
            VolumetricoRepository = new VolumetricoRepository();
        }

        #endregion

        public List<VolumetricoPendiente> GetVolumetricosPendientes()
        {
            // The TG connection string is stored in the ConnectionStringCentral field;
            // ConnectionStringTG is not set.
            ConnectionStringCentral = DataRepository.ConexionTG();
            return VolumetricoRepository.GetVolumetricosPendientes(ConnectionStringCentral);
        }

    }

}
