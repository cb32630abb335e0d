/*
 * Describes one job position: its name and mission, clothing, supervisor and manager flags, pay,
 * the rooms where it may work and the commands it allows. PermisosComando and SalaTrabajo answer
 * permission questions from the string arrays passed to the constructor.
 */
using System;
using System.Linq;
using log4net;

namespace Plus.HabboHotel.Roleplay.Empleos
{
    public class RolEmpleo
    {
        public int Id;
        public int Puesto;
        public string PuestoNombre;
        public string PuestoMision;
        public string RopaHombre;
        public string RopaMujer;
        public bool Supervisor;
        public bool Gerente;
        public int Pago;
        /// <summary>
        /// Holds room ids as strings; an entry of "*" matches any room in SalaTrabajo.
        /// </summary>
        public string[] Sala;
        public string[] Comandos;
        public PermisosEmpleo EmpComandos;
        public enum PermisosEmpleo
        {
            Armeria = 0,
            Automotriz = 1,
            Banco = 2,
            Corte = 3,
            Dealer = 4,
            Herreria = 5,
            Hospital = 6,
            Paramedico = 7,
            Policia = 8,
            Taller = 9,
            Ninguno = 10
        }

        public RolEmpleo(int rolEmpleoId, int rolEmpleoPuesto, string rolPuestoNombre, string rolPuestoMision, string rolRopaHombre, string rolRopaMujer, bool rolSupervisor, bool rolGerente, int rolPago, bool rolTrabajoSala, string[] rolSala, string[] rolEmpComandos)
        {
            this.Id = rolEmpleoId;
            this.Puesto = rolEmpleoPuesto;
            this.PuestoNombre = rolPuestoNombre;
            this.PuestoMision = rolPuestoMision;
            this.RopaHombre = rolRopaHombre;
            this.RopaMujer = rolRopaMujer;
            this.Supervisor = rolSupervisor;
            this.Gerente = rolGerente;
            this.Pago = rolPago;
            this.Sala = rolSala;
            this.Comandos = rolEmpComandos;
        }

        public bool PermisosComando(string Comando)
        {
            // Only the requested command is lowercased, so stored command names must already be
            // lowercase to match. Comandos must not be null.
            if (Comandos.ToList().Contains(Comando.ToLower()))
                return true;

            return false;
        }

        public bool SalaTrabajo(int SalaId)
        {
            for (int i = 0; i < Sala.Length; i++)
            {
                // Returns at the first entry equal to the room id text or to "*". With Sala
                // {"5","12"} and SalaId 12, the loop returns true at the second entry. An empty
                // array gives false.
                if (Sala[i].ToLower() == SalaId.ToString() || Sala[i].ToLower() == "*")
                    return true;

            }
            return false;
        }
    }

    class Puestos
    {
    }
}
