/*
 * Chat command for a hospital worker to revive a dead player who is near them in the hospital
 * room. Access needs the "comandos_empresas" right, or a hospital job via Juego.EmpleoPermiso
 * while Trabajando. A revive restores the target's life and state and logs a movement record. It
 * credits the nurse with statistics, an achievement step, 10 experience and 5 achievement points,
 * and may pay a random tip. The 5-unit "vida" cooldown is set only after a successful revive.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.Sockets;
using Plus.Sockets.Eventos;
using System;
using System.Drawing;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VidaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_hospital_vida"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Dar vida a un usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            // A player with neither the right nor a company leaves silently; one who has a company
            // but fails the next test also gets no message.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Juego.EmpleoPermiso(Session, "hospital") && Session.GetRoleplay().Trabajando))
            {
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaHospital)
                {
                    Session.SendWhisper("No te encuentras en el hospital.");
                    return;
                }
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :vida %usuario%");
                    return;
                }

                // With Params.Length fixed at 2 above, this is Params[1].
                string Username = Params.Length >= 1 ? Params[1] : "";

                if (string.IsNullOrEmpty(Username))
                {
                    Session.SendWhisper("No se encontro el usuario.");
                    return;
                }

                // Seeds the "vida" counter at 0 on first use so the read below works.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vida")) { Session.GetRoleplay().MultiplesColisiones.Add("vida", 0); }
                if (Session.GetRoleplay().MultiplesColisiones["vida"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vida"] + "/5]");
                    return;
                }

                GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);
                // Both users are looked up in the caller's current room, so a target elsewhere
                // yields null and is refused.
                RoomUser RoomUser = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Username);
                RoomUser TargetRoomUser = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Username);

                // The reference comparison rejects a nurse naming themselves.
                if (RoomUser == null || TargetRoomUser == null || RoomUser == TargetRoomUser)
                {
                    Session.SendWhisper("No se encontro el usuario o eres tu mismo.");
                    return;
                }

                // TargetClient comes from the global client manager, while TargetRoomUser comes
                // from the room; both are found by the same username.
                if (!TargetClient.GetRoleplay().Muerto)
                {
                    Juego.Chat(Session, "*intento revivir a " + TargetClient.GetHabbo().Username + " pero no esta muerto*", 3);
                    return;
                }

                Point NurseHospitalPos = new Point(RoomUser.X, RoomUser.Y);
                Point TargetHospitalPos = new Point(TargetRoomUser.X, TargetRoomUser.Y);

                // Tile-coordinate distance; only a result of at most 2 allows the revive below.
                double distancia = Juego.GetDistanceBetweenPoints2D(NurseHospitalPos, TargetHospitalPos);

                Random Aleatorio = new Random();
                // Next(1, 100) returns 1 to 99. A roll of 83 (1 in 99) gives the item gift, 49 to
                // 53 (5 in 99) give a cash tip, and any other roll gives nothing extra.
                int DineroHosp = Aleatorio.Next(1, 100);

                if (distancia <= 2)
                {
                    if (TargetClient.GetRoleplay().CausaMuerte != "") Juego.Chat(Session, "*revivio a " + TargetClient.GetHabbo().Username + " despues de " + TargetClient.GetRoleplay().CausaMuerte + "*", 4);
                    else Juego.Chat(Session, "*revivio a " + TargetClient.GetHabbo().Username + "*", 4);

                    TargetClient.GetRoleplay().Vida = TargetClient.GetRoleplay().VidaMaxima;
                    TargetClient.GetRoleplay().Muerto = false;
                    TargetClient.GetRoleplay().Paramedico = false;
                    TargetClient.GetHabbo().Motto = TargetClient.GetRoleplay().MisionEstatica;

                    // Records a movement entry with the nurse's id, the patient's id and type 2.
                    Juego.InsertarMovimiento(Session.GetHabbo().Id, TargetClient.GetHabbo().Id, 2);
                    Juego.Poof(TargetClient, "poof");
                    TargetClient.GetRoleplay().AdmTiempos.CrearTiempo("hambre", 1000, true);

                    //Propina
                    if (DineroHosp == 83)
                    {
                        PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, Session.GetHabbo().Username + " recibio un lingote por parte de un paciente.");
                        Juego.Chat(TargetClient, "*esto es para ti " + Session.GetHabbo().Username + "*", BubbleColoresCmd.Default);

                        //Regalo lingote
                        HabboHotel.Items.ItemData Item = null;
                        // If GetItem finds no definition for this id, the gift is skipped without
                        // any message.
                        if (PlusEnvironment.GetGame().GetItemManager().GetItem(532591, out Item))
                        {
                            // The item is created for the nurse. The three packets then notify the
                            // client of it, add it to the furniture list and refresh that list.
                            HabboHotel.Items.Item furni = HabboHotel.Items.ItemFactory.CreateFuckItem(Item, Session.GetHabbo(), "", "", 532591, 0, 0);
                            if (furni != null)
                            {
                                Session.GetHabbo().GetInventoryComponent().TryAddItem(furni);
                                Session.SendPacket(new FurniListNotificationComposer(furni.Id, 1));
                                Session.SendPacket(new FurniListAddComposer(furni));
                                Session.SendPacket(new FurniListUpdateComposer());
                            }
                        }
                    }
                    //Propina
                    else if (DineroHosp >= 49 && DineroHosp <= 53)
                    {
                        // The upper bound is exclusive, so the tip is 10 to 299 credits.
                        int PropinaDinero = new Random().Next(10, 300);

                        Session.GetHabbo().Credits = Session.GetHabbo().Credits += PropinaDinero;
                        // Sends the new balance so the client's display matches the server value.
                        Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));

                        Juego.Chat(TargetClient, "*gracias por todo " + Session.GetHabbo().Username + ", toma estos " + PropinaDinero + " billetes*", BubbleColoresCmd.Default);
                    }
                    // Runs on every successful revive, whether or not a tip was paid.
                    TargetRoomUser.Frozen = false;
                    TargetRoomUser.UnlockWalking();

                    Session.GetRoleplay().AgregarEstadistica(TipoEstadistica.Revividos);
                    Session.GetRoleplay().AgregarSemanal(TipoSemanales.Revividos);
                    PlusEnvironment.GetGame().GetAchievementManager().ProgressAchievement(Session, "ACH_Revividos", 1);

                    NivelesRol.darExperiencia(Session, 10);

                    // The patient receives refreshed statistics only when SocketsBarras is set.
                    if(TargetClient.GetRoleplay().SocketsBarras)
                        WebSockets.EnviarEventoID("estadisticas:" + EstadisticasUsuario.DevolverEstadisticasUsuario(TargetClient), TargetClient.GetHabbo().Id);
                }
                else
                {
                    // A too-distant patient returns before the achievement points and cooldown, so
                    // the nurse may retry at once.
                    Session.SendWhisper("Debes estar junto al paciente para darle vida.");
                    return;
                }

                // Added directly to the stats, separate from the ACH_Revividos progress above.
                Session.GetHabbo().GetStats().AchievementPoints += 5;

                Session.GetRoleplay().MultiplesColisiones["vida"] = 5;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
        }
    }
}
