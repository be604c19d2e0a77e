using System.Collections.Generic;
using Total.Data;
using Total.Models;

namespace Total.Business
{
    public class ClienteBusiness
    {
        string ConnectionSringCentral;
        string ConnectionSringEstacion;

        public ClienteRepository Repository { get; set; }
        public DataRepository DataRepository { get; set; }

        public ClienteBusiness()
        {
            Repository = new ClienteRepository();
            DataRepository = new DataRepository();
        }

        public Cliente ObtenerCliente(int codigo, int? tarjeta = null)
        {
            ConnectionSringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerCliente(ConnectionSringCentral, codigo, tarjeta);
        }

        public List<Cliente> ObtenerClientes(string busqueda)
        {
            ConnectionSringCentral = DataRepository.ConexionCentral();
            return Repository.ObtenerClientes(ConnectionSringCentral, busqueda);
        }

        public List<SaldoClientes> ObtenerSaldoClientes()
        {
            ConnectionSringCentral = DataRepository.ConexioTG();
            return Repository.ObtenerSaldoClientes(ConnectionSringCentral);
        }

        public List<FacturasAVencer> ObtenerFacturasAVencer()
        {
            ConnectionSringCentral = DataRepository.ConexioTG();
            return Repository.ObtenerFacturasAVencer(ConnectionSringCentral);
        }
    }
}
