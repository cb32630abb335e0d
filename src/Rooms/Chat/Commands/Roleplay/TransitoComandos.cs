/*
 * Chat commands for the roleplay job and traffic features: going on shift, returning a stolen car,
 * fining a car, paying a fine and removing a fine. Each command reads and changes the caller's
 * roleplay state through GetRoleplay() and the shared Juego helpers. Each command uses a named
 * counter in MultiplesColisiones as a cooldown: the command refuses while the counter is above
 * zero, and sets it again only on the success path. The car commands find a car by looking up the
 * rol_usuarios_autos row stored at the caller's exact room and X, Y, Z position. A car's Multa
 * holds the id of the user who fined it, and 0 means no fine.
 */
using MySql.Data.MySqlClient;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;
using Plus.HabboHotel.Users;
using Plus.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.Communication.Packets.Outgoing.Rooms.Avatar;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.HabboHotel.Rooms.AI;
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Puts the caller on shift in their company's work room and registers them in the Juego list
    /// for each job permission they hold.
    /// </summary>
    class TrabajarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_trabajo_trabajar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a trabajar"; }
        }

        /// <summary>
        /// Runs its checks from cheapest to most specific and stops at the first failure with a
        /// whisper. The state changes only happen once every check has passed.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The null check on Empresa has to come before the large condition below, because that
            // condition calls Empresa.SalaTrabajo and would dereference a null company.
            if (Session.GetRoleplay().Trabajando == true)
            {
                Session.SendWhisper("Ya estas trabajando.", 1);
                return;
            }
            else if (Session.GetRoleplay().Empresa == null)
            {
                Session.SendWhisper("No tienes empleo.", 1);
                return;
            }
            else if (Juego.EstadoPurga == true)
            {
                Session.SendWhisper("No puedes trabajar mientras hay un evento de purga.", 0);
                return;
            }

            // Blocks the caller if they are asleep, arrested, dead, at zero or less health, still
            // serving arrest time, outside a work room for their company, sanctioned, or if a
            // purge event is running.
            if ((Session.GetHabbo().GetRoomUser().IsAsleep) || (Session.GetRoleplay().Arrestado == true) || (Session.GetRoleplay().Muerto == true) || (Session.GetRoleplay().Vida < 1) ||
                (Session.GetRoleplay().ArrestadoDurante > 0) || (Session.GetRoleplay().Empresa.SalaTrabajo(Session.GetHabbo().CurrentRoomId) == false) ||
                ((Session.GetRoleplay().Trabajando == true) && (Juego.EmpleoPermiso(Session, "valores")) && (!Session.GetHabbo().CurrentRoom.Description.Contains("valores"))) ||
                ((Juego.EstadoPurga == true) || (Session.GetRoleplay().Sancionado == true))
                || (Session.GetRoleplay().SancionTiempo > 0))
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }


            // Creates the "trabajar" counter at 0 on first use, so the indexer reads below cannot
            // throw on a missing key.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("trabajar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("trabajar", 0);
            }

            // A counter above zero means the cooldown set at the end of a previous successful run
            // is still active. The whisper shows the remaining value against the 15 it starts
            // from.
            if (Session.GetRoleplay().MultiplesColisiones["trabajar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["trabajar"] + "/15]", 1);
                return;
            }

            // Checks the Room passed to the command rather than CurrentRoomId. The whisper joins
            // every allowed room id with commas, for example "1,5,9".
            if (Session.GetRoleplay().Empresa.SalaTrabajo(Room.Id) == false)
            {
                Session.SendWhisper("No te encuentras en tu sala de trabajo (ID: " + string.Join(",", Session.GetRoleplay().Empresa.Sala) + ")", 1);
                return;
            }

            Juego.Chat(Session, "*comenzo a trabajar de " + Session.GetRoleplay().Empresa.PuestoNombre + "*", 6);
            // Saves the current outfit in MiRopa before the shift begins, so the look the player
            // had before working is kept.
            Session.GetRoleplay().MiRopa = Session.GetHabbo().Look;

            // The motto is prefixed with "[Trabajando] " followed by the job's mission text, which
            // makes the on-duty state visible to other players.
            Session.GetHabbo().Motto = "[Trabajando] " + Session.GetRoleplay().Empresa.PuestoMision;

            // The payment amount comes from Empresa.Pago. The ten minutes quoted here match the
            // TrabajoTiempo value of 10 set further down.
            Session.SendWhisper("Tu pago es de $" + Session.GetRoleplay().Empresa.Pago + " y lo recibiras en 10 minutos.", 1);

            // Adds the session to one roster per matching permission. A job that grants several
            // permissions lands in several lists.
            if (Session.GetRoleplay().Trabajando == false)
            {
                if (Juego.EmpleoPermiso(Session, "aeropuerto"))
                    Juego.EmpAeropuerto.Add(Session);
                if (Juego.EmpleoPermiso(Session, "armeria"))
                    Juego.EmpArmeria.Add(Session);
                if (Juego.EmpleoPermiso(Session, "automotriz"))
                    Juego.EmpAutomotriz.Add(Session);
                if (Juego.EmpleoPermiso(Session, "banco"))
                    Juego.EmpBanco.Add(Session);
                if (Juego.EmpleoPermiso(Session, "narco"))
                    Juego.EmpDealer.Add(Session);
                if (Juego.EmpleoPermiso(Session, "herreria"))
                    Juego.EmpHerreria.Add(Session);
                if (Juego.EmpleoPermiso(Session, "hospital"))
                    Juego.EmpHospital.Add(Session);
                if (Juego.EmpleoPermiso(Session, "corte"))
                    Juego.EmpCorte.Add(Session);
                if (Juego.EmpleoPermiso(Session, "veterinario"))
                    Juego.EmpVeterinario.Add(Session);
                if (Juego.EmpleoPermiso(Session, "transito"))
                    Juego.EmpTransito.Add(Session);
                if (Juego.EmpleoPermiso(Session, "farmacia"))
                    Juego.EmpFarmacia.Add(Session);
                if (Juego.EmpleoPermiso(Session, "restaurante"))
                    Juego.EmpRestaurante.Add(Session);
                if (Juego.EmpleoPermiso(Session, "bomberos"))
                    Juego.EmpBombero.Add(Session);
                // Police and SWAT receive the Glock and the stun weapon. Each weapon is added only
                // if its Id is not already a key in MisAutos' counterpart MisArmas, so repeated
                // shifts do not give duplicates.
                if (Juego.EmpleoPermiso(Session, "policia"))
                {
                    Juego.EmpPolicia.Add(Session);
                    if (!Session.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id))
                    {
                        Session.GetRoleplay().AgregarArma(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock"));
                        Session.SendWhisper("Recibiste la arma 'Glock' de uso oficial.");
                    }
                    if (!Session.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id))
                    {
                        Session.GetRoleplay().AgregarArma(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora"));
                        Session.SendWhisper("Recibiste la arma 'Paralizadora' de uso oficial.");
                    }
                }
                if (Juego.EmpleoPermiso(Session, "swat"))
                {
                    Juego.EmpSwat.Add(Session);
                    if (!Session.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock").Id))
                    {
                        Session.GetRoleplay().AgregarArma(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("glock"));
                        Session.SendWhisper("Recibiste la arma 'Glock' de uso oficial.");
                    }
                    if (!Session.GetRoleplay().MisArmas.ContainsKey(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora").Id))
                    {
                        Session.GetRoleplay().AgregarArma(PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas("paralizadora"));
                        Session.SendWhisper("Recibiste la arma 'Paralizadora' de uso oficial.");
                    }
                }
                if (Juego.EmpleoPermiso(Session, "paramedico"))
                    Juego.EmpParamedico.Add(Session);
                if (Juego.EmpleoPermiso(Session, "taller"))
                    Juego.EmpTaller.Add(Session);

                // Emergency and traffic jobs cannot start a shift while driving. The car is parked
                // first.
                if (Juego.EmpleoPermiso(Session, "paramedico") == true || Juego.EmpleoPermiso(Session, "policia") == true || Juego.EmpleoPermiso(Session, "transito") == true || Juego.EmpleoPermiso(Session, "swat") == true)
                {
                    // Either flag is enough to count as being in a car, so a car that is equipped
                    // but not being driven is parked as well.
                    if (Session.GetRoleplay().Conduciendo == true || Session.GetRoleplay().AutoEquipado != null)
                    {
                        // The last argument to Estacionar is true only when the room description
                        // contains "ciudad".
                        if (Room.Description.Contains("ciudad"))
                            Juego.Estacionar(Session, Session.GetHabbo().GetRoomUser(), Room, "", true);
                        else
                            Juego.Estacionar(Session, Session.GetHabbo().GetRoomUser(), Room, "", false);
                        // All four speed flags are cleared so the avatar walks at normal speed
                        // once it leaves the car.
                        Session.GetHabbo().GetRoomUser().SuperFastWalking = false;
                        Session.GetHabbo().GetRoomUser().MegaFastWalking = false;
                        Session.GetHabbo().GetRoomUser().SuperMegaFastWalking = false;
                        Session.GetHabbo().GetRoomUser().FastWalking = false;
                        // Replaces the car's avatar effect with the equipped weapon's effect, or
                        // with effect 0 when no weapon is equipped.
                        if (Session.GetRoleplay().ArmaEquipada != null)
                            Session.GetHabbo().GetRoomUser().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                        else
                            Session.GetHabbo().GetRoomUser().ApplyEffect(0);
                        if (Session.GetRoleplay().ArmaEquipada != null)
                            Session.GetHabbo().GetRoomUser().ApplyEffect(Session.GetRoleplay().ArmaEquipada.Efecto);
                        else
                            Session.GetHabbo().GetRoomUser().ApplyEffect(0);
                    }
                }
            }
            // These three steps mark the shift as started and set its counter to 10. They also
            // create the "trabajo" timer with 1000 and true as its arguments.
            Session.GetRoleplay().Trabajando = true;
            Session.GetRoleplay().TrabajoTiempo = 10;
            Session.GetRoleplay().AdmTiempos.CrearTiempo("trabajo", 1000, true);

            Juego.Poof(Session, "");

            // Starts the 15-step cooldown that blocks another run of this command. The
            // CheckingMultiCooldown flag is raised along with it.
            Session.GetRoleplay().MultiplesColisiones["trabajar"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }

    }

    /// <summary>
    /// Lets a traffic officer on shift, or a holder of the "comandos_empresas" right, give a car
    /// back to its owner. The car must be stored at the officer's tile, and its current user must
    /// differ from its owner.
    /// </summary>
    internal class DevolverAutoComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_transito_devolver_auto"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Devolver auto robado."; }
        }

        /// <summary>
        /// Performs the whole return inside one query adapter: it reads the car row, updates
        /// usuario_id back to the owner, and then updates the in-memory car lists of both online
        /// players.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Returns silently when the caller has neither the company-commands right nor any
            // company. The next check also falls through silently for employees who are not
            // traffic staff on shift.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "transito") && Session.GetRoleplay().Trabajando == true))
            {
                // Uses its own "devolver_auto_colision" counter, whose cooldown is 10.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("devolver_auto_colision"))
                    Session.GetRoleplay().MultiplesColisiones.Add("devolver_auto_colision", 0);

                if (Session.GetRoleplay().MultiplesColisiones["devolver_auto_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["devolver_auto_colision"] + "/10]", 1);
                    return;
                }

                // The car lookup needs an exact match on room, X, Y and Z. The caller must
                // therefore stand on the same tile and height where the car row was saved.
                RoomUser User = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                DataRow RolRow = null;
                GameClient TargetClient = null;
                GameClient TargetClient2 = null;
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT * FROM rol_usuarios_autos WHERE sala_id = @usuario_sala AND posicion_x = @usuario_x AND posicion_y = @usuario_y AND posicion_z = @usuario_z");
                    dbClient.AddParameter("usuario_x", User.X);
                    dbClient.AddParameter("usuario_y", User.Y);
                    dbClient.AddParameter("usuario_z", User.Z);
                    dbClient.AddParameter("usuario_sala", Session.GetHabbo().CurrentRoomId);
                    RolRow = dbClient.GetRow();
                    if (RolRow != null)
                    {
                        // propietario_id is the owner and usuario_id is whoever holds the car now.
                        // Either lookup returns null when that player is offline.
                        TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(RolRow["propietario_id"]));
                        TargetClient2 = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(RolRow["usuario_id"]));
                        // A car whose holder is its own owner is not stolen, and the command stops
                        // with a whisper and no cooldown.
                        if (Convert.ToInt32(RolRow["usuario_id"]) != Convert.ToInt32(RolRow["propietario_id"]))
                        {
                            Plus.HabboHotel.Roleplay.Autos.EstructuraAuto TmpAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Convert.ToInt32(RolRow["auto_id"]));
                            // The owner must be online. When they are offline the method returns
                            // before any database change, and it sets no cooldown either.
                            if (TargetClient != null)
                            {
                                // The row is rewritten and the RolAutos object is rebuilt only
                                // when the owner does not already list this car. This stops a
                                // second Add with the same key from throwing.
                                if (!TargetClient.GetRoleplay().MisAutos.ContainsKey(TmpAuto.Id))
                                {
                                    // Sets usuario_id back to the owner. The row is matched on
                                    // both car id and owner id.
                                    dbClient.SetQuery("UPDATE rol_usuarios_autos SET usuario_id = @usuarioid WHERE auto_id = @autoid AND propietario_id = @propietarioid");
                                    dbClient.AddParameter("usuarioid", Convert.ToInt32(RolRow["propietario_id"]));
                                    dbClient.AddParameter("autoid", Convert.ToInt32(RolRow["auto_id"]));
                                    dbClient.AddParameter("propietarioid", Convert.ToInt32(RolRow["propietario_id"]));
                                    dbClient.RunQuery();
                                    // The new RolAutos is built field by field from the row that
                                    // was just read. Multa and the armour value are carried over,
                                    // and both boolean arguments are passed as false.
                                    TargetClient.GetRoleplay().MisAutos.Add(TmpAuto.Id, new RolAutos(Convert.ToInt32(RolRow["auto_id"]), Convert.ToInt32(RolRow["estado"]),
                                        Convert.ToInt32(RolRow["combustible"]), Convert.ToInt32(RolRow["velocidad"]), Convert.ToInt32(RolRow["efecto"]), Convert.ToInt32(RolRow["sala_id"]),
                                        Convert.ToInt32(RolRow["posicion_x"]), Convert.ToInt32(RolRow["posicion_y"]), Convert.ToDouble(RolRow["posicion_z"]), Convert.ToInt32(RolRow["furni_id"]),
                                        RolRow["mejora"].ToString(), RolRow["imagen"].ToString(), Convert.ToInt32(RolRow["multa"]), false, Convert.ToInt32(RolRow["propietario_id"]), Convert.ToInt32(RolRow["blindaje"]), false));

                                    // Saves the rebuilt car through the owner's GuardarAutos.
                                    TargetClient.GetRoleplay().GuardarAutos(TargetClient.GetRoleplay().MisAutos[TmpAuto.Id]);
                                }
                                // Takes the car out of the holder's in-memory list when that
                                // player is online. An offline holder is only changed in the
                                // database.
                                if (TargetClient2 != null)
                                    TargetClient2.GetRoleplay().MisAutos.Remove(TmpAuto.Id);

                                // A successful return gives 10 experience and posts a roleplay
                                // chat line with style 37.
                                NivelesRol.darExperiencia(Session, 10);
                                Juego.Chat(Session, "*devolvio el auto robado a su propietario original*", 37);
                            }
                            else
                            {
                                Session.SendWhisper("El propietario no esta conectado para devolverselo.", 1);
                                return;
                            }
                        }
                        else
                        {
                            Session.SendWhisper("El auto no esta robado.", 1);
                            return;
                        }

                        // Reached only after a successful return, because every failure branch
                        // above returns first.
                        Session.GetRoleplay().MultiplesColisiones["devolver_auto_colision"] = 10;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                    else
                    {
                        // No row means the caller is not standing on any stored car, and no
                        // cooldown is set.
                        Session.SendWhisper("No se encontro un auto en este lugar.", 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Issues a traffic fine on the car at the caller's tile. The fine is written to the database,
    /// and also to the owner's in-memory car when that owner is online.
    /// </summary>
    internal class MultaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_transito_multa"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Multar auto."; }
        }

        /// <summary>
        /// Has the same permission gate and position lookup as the stolen-car command. It reads
        /// only usuario_id, auto_id and multa.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "transito") && Session.GetRoleplay().Trabajando == true))
            {
                // Shares the "multa_colision" counter with the fine-removal command, so issuing a
                // fine also blocks removing one until the counter clears, and the other way round.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("multa_colision"))
                    Session.GetRoleplay().MultiplesColisiones.Add("multa_colision", 0);

                if (Session.GetRoleplay().MultiplesColisiones["multa_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["multa_colision"] + "/10]", 1);
                    return;
                }

                RoomUser User = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                DataRow RolRow = null;
                GameClient TargetClient = null;
                GameClient TargetClient2 = null;
                string multadoPor;
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT usuario_id, auto_id, multa FROM rol_usuarios_autos WHERE sala_id = @usuario_sala AND posicion_x = @usuario_x AND posicion_y = @usuario_y AND posicion_z = @usuario_z");
                    dbClient.AddParameter("usuario_x", User.X);
                    dbClient.AddParameter("usuario_y", User.Y);
                    dbClient.AddParameter("usuario_z", User.Z);
                    dbClient.AddParameter("usuario_sala", Session.GetHabbo().CurrentRoomId);
                    RolRow = dbClient.GetRow();
                    if (RolRow != null)
                    {
                        TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(RolRow["usuario_id"]));
                        // multa holds the id of the user who issued the fine. TargetClient2 is
                        // that issuer, and the lookup is null when the fine is 0 or the issuer is
                        // offline.
                        TargetClient2 = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(RolRow["multa"]));
                        // A value of 0 means the car has no fine, so a new fine can be issued.
                        if (Convert.ToInt32(RolRow["multa"]) == 0)
                        {
                            // Records the caller's id as the issuer in the database before the
                            // online check. The stored fine is therefore set even if the in-memory
                            // update below cannot be done.
                            Juego.MultaTransito(Convert.ToInt32(RolRow["usuario_id"]), Convert.ToInt32(RolRow["auto_id"]), Session.GetHabbo().Id);
                            if (TargetClient != null)
                            {
                                Plus.HabboHotel.Roleplay.Autos.EstructuraAuto TmpAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Convert.ToInt32(RolRow["auto_id"]));
                                // The owner is told about the fine and it is announced in chat
                                // only when their MisAutos has this car. Otherwise the caller gets
                                // a failure whisper, although experience is still granted below.
                                if (TargetClient.GetRoleplay().MisAutos.ContainsKey(TmpAuto.Id))
                                {
                                    TargetClient.GetRoleplay().MisAutos[TmpAuto.Id].Multa = Session.GetHabbo().Id;
                                    TargetClient.SendWhisper("Le han aplicado una multa a tu " + TmpAuto.Auto, 0);
                                    Juego.Chat(Session, "*acaba de aplicar una multa al automovil de " + TargetClient.GetHabbo().Username + "*", 3);
                                }
                                else
                                    Session.SendWhisper("No se pudo aplicar la multa.", 1);
                            }
                            else
                            {
                                // Fines on an offline owner's car are announced without a name.
                                Juego.Chat(Session, "*acaba de aplicar una multa a este automovil*", 3);
                            }
                            NivelesRol.darExperiencia(Session, 10);
                        }
                        else
                        {
                            // Shows the name of the officer who already issued the fine. It uses
                            // the online session when there is one, and otherwise reads the
                            // username from the users table by the stored id.
                            if (TargetClient2 == null)
                            {
                                dbClient.SetQuery("SELECT username FROM users WHERE id = @pid");
                                dbClient.AddParameter("pid", RolRow["multa"]);
                                multadoPor = dbClient.GetString();
                            }
                            else
                                multadoPor = TargetClient2.GetHabbo().Username;
                            // The method returns here, so finding an existing fine does not start
                            // the cooldown.
                            Session.SendWhisper("El auto ya esta multado - Multado por: " + multadoPor, 1);
                            return;
                        }

                        Session.GetRoleplay().MultiplesColisiones["multa_colision"] = 10;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                    else
                    {
                        Session.SendWhisper("No se encontro un auto en este lugar.", 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lets a driver pay off the fine on the car they are currently driving, for 20 credits. Paying
    /// restores their walking and the car's speed.
    /// </summary>
    internal class PagarMultaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_transito_pagar_multa"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Pagar multa de un auto."; }
        }

        /// <summary>
        /// Needs no job or permission, but the caller must be in their own equipped car.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Uses a separate "pagar_multa_colision" counter, so paying a fine does not interfere
            // with the officers' fine cooldown.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("pagar_multa_colision"))
                Session.GetRoleplay().MultiplesColisiones.Add("pagar_multa_colision", 0);

            if (Session.GetRoleplay().MultiplesColisiones["pagar_multa_colision"] > 0)
            {
                Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["pagar_multa_colision"] + "/10]", 1);
                return;
            }
            // Both conditions are needed because AutoEquipado is read right after this check, and
            // a null car would throw.
            if (Session.GetRoleplay().Conduciendo == false || Session.GetRoleplay().AutoEquipado == null)
            {
                Session.SendWhisper("Debes subirte a tu automovil para pagar la multa.", 1);
                return;
            }
            if (Session.GetRoleplay().AutoEquipado.Multa == 0)
            {
                Session.SendWhisper("Tu auto no tiene ninguna multa.", 1);
                return;
            }
            // A balance of exactly 20 is enough. For example, 25 credits leave 5 after payment.
            if (Session.GetHabbo().Credits < 20)
            {
                Session.SendWhisper("Necesitas $20 billetes para pagar la multa.", 1);
                return;
            }

            // Passing 0 as the issuer clears the fine in the database. The in-memory Multa is then
            // reset to match.
            Juego.MultaTransito(Session.GetHabbo().Id, Session.GetRoleplay().AutoEquipado.AutoId, 0);
            Session.GetRoleplay().AutoEquipado.Multa = 0;
            Juego.Chat(Session, "*pago la multa de su automovil*", 6);
            // The credit change is made on the Habbo first, and ActualizarCreditos is then called
            // to apply the new balance.
            Session.GetHabbo().Credits -= 20;
            Session.GetRoleplay().ActualizarCreditos();
            // Allows walking again and sets one speed flag by Velocidad: 2 gives SuperFastWalking,
            // 3 gives MegaFastWalking, 4 gives SuperMegaFastWalking, and any other value gives
            // FastWalking. For example, a car with Velocidad 3 moves with MegaFastWalking.
            Session.GetHabbo().GetRoomUser().CanWalk = true;
            if (Session.GetRoleplay().AutoEquipado.Velocidad == 2)
                Session.GetHabbo().GetRoomUser().SuperFastWalking = true;
            else if (Session.GetRoleplay().AutoEquipado.Velocidad == 3)
                Session.GetHabbo().GetRoomUser().MegaFastWalking = true;
            else if (Session.GetRoleplay().AutoEquipado.Velocidad == 4)
                Session.GetHabbo().GetRoomUser().SuperMegaFastWalking = true;
            else
                Session.GetHabbo().GetRoomUser().FastWalking = true;

            Session.SendWhisper("Ya haz pagado la multa de tu automovil, ahora puedes irte", 1);

            // The cooldown is set only here, after a successful payment.
            Session.GetRoleplay().MultiplesColisiones["pagar_multa_colision"] = 10;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }

    /// <summary>
    /// Lets a traffic officer on shift, or a holder of the "comandos_empresas" right, clear the
    /// fine on the car at their tile without any charge.
    /// </summary>
    internal class QuitarMultaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_transito_quitar_multa"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Quitar multa de un auto."; }
        }

        /// <summary>
        /// Follows the same gate, counter and position lookup as the fine command, but with the
        /// opposite check on multa.
        /// </summary>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "transito") && Session.GetRoleplay().Trabajando == true))
            {
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("multa_colision"))
                    Session.GetRoleplay().MultiplesColisiones.Add("multa_colision", 0);

                if (Session.GetRoleplay().MultiplesColisiones["multa_colision"] > 0)
                {
                    Session.SendWhisper("Espera... [" + Session.GetRoleplay().MultiplesColisiones["multa_colision"] + "/10]", 1);
                    return;
                }

                RoomUser User = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                DataRow RolRow = null;
                GameClient TargetClient = null;
                using (IQueryAdapter dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT usuario_id, auto_id, multa FROM rol_usuarios_autos WHERE sala_id = @usuario_sala AND posicion_x = @usuario_x AND posicion_y = @usuario_y AND posicion_z = @usuario_z");
                    dbClient.AddParameter("usuario_x", User.X);
                    dbClient.AddParameter("usuario_y", User.Y);
                    dbClient.AddParameter("usuario_z", User.Z);
                    dbClient.AddParameter("usuario_sala", Session.GetHabbo().CurrentRoomId);
                    RolRow = dbClient.GetRow();
                    if (RolRow != null)
                    {
                        TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUserID(Convert.ToInt32(RolRow["usuario_id"]));
                        // Goes ahead only when a fine is stored, meaning an issuer id above 0.
                        if (Convert.ToInt32(RolRow["multa"]) > 0)
                        {
                            // Clears the fine in the database first, using 0 as the issuer,
                            // whether or not the owner is online.
                            Juego.MultaTransito(Convert.ToInt32(RolRow["usuario_id"]), Convert.ToInt32(RolRow["auto_id"]), 0);
                            if (TargetClient != null)
                            {
                                Plus.HabboHotel.Roleplay.Autos.EstructuraAuto TmpAuto = PlusEnvironment.GetGame().ObAutosAdministrador().GenObAutos(Convert.ToInt32(RolRow["auto_id"]));
                                // The owner's in-memory copy is cleared only when their MisAutos
                                // holds this car. Otherwise the caller gets a failure whisper,
                                // even though the database row is already cleared.
                                if (TargetClient.GetRoleplay().MisAutos.ContainsKey(TmpAuto.Id))
                                {
                                    TargetClient.GetRoleplay().MisAutos[TmpAuto.Id].Multa = 0;
                                    Juego.Chat(Session, "*le retiro la multar al automovil de " + TargetClient.GetHabbo().Username + "*", 6);
                                    TargetClient.SendWhisper("Le han retirado la multa a tu " + TmpAuto.Auto, 1);
                                }
                                else
                                    Session.SendWhisper("No se pudo returar la multa.", 1);
                            }
                            else
                            {
                                Juego.Chat(Session, "*le retiro la multar a este automovil*", 6);
                            }
                        }
                        else
                        {
                            Session.SendWhisper("El auto no esta multado.", 1);
                            return;
                        }

                        // Sets the shared "multa_colision" cooldown to 10 after a removal. This
                        // also blocks the caller from issuing a new fine until the counter clears.
                        Session.GetRoleplay().MultiplesColisiones["multa_colision"] = 10;
                        Session.GetRoleplay().CheckingMultiCooldown = true;
                    }
                    else
                    {
                        Session.SendWhisper("No se encontro un auto en este lugar.", 1);
                    }
                }
            }
        }
    }
}
