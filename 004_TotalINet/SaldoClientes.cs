/*
 * Client balance row with internal and external codes, name, balance and last load time.
 */
using System;

namespace Total.Models
{
    public class SaldoClientes
    {
        public int Codigo { get; set; }
        public int Externo { get; set; }
        public string CLiente { get; set; }
        public double Saldo { get; set; }
        public DateTime UltimaCarga { get; set; }
    }
}
