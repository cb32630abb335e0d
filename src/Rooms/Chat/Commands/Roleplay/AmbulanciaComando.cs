/*
 * Implements the :ambulancia chat command. It lets a paramedic on duty, or anyone with the
 * comandos_empresas right, send a player who is dead or at zero health to the hospital room, as
 * long as that player is in the caller's current room. Execute checks the caller, the argument
 * count, the ambulance rule and the target's presence, then requires the two players to be within
 * a distance of 2. A transfer may hand the paramedic a random gift from the patient, then moves
 * the patient with Juego.EnviarUsuario and announces it on the hospital radio. The paramedic is
 * rewarded with experience and achievement points.
 */
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Notifications;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Items;
using Plus.HabboHotel.Roleplay;
using System;
using System.Drawing;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    /// <summary>
    /// Class AmbulanciaComando.
    /// </summary>
    class AmbulanciaComando : IChatCommand
    {
        /// <summary>
        /// Gets the permission required.
        /// </summary>
        /// <value>The permission required.</value>
        public string PermissionRequired
        {
            get { return "comando_hospital_ambulancia"; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public string Parameters
        {
            get { return "%usuario%"; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Mandar al hospital a un herido."; }
        }

        /// <summary>
        /// Executes the specified session.
        /// </summary>
        /// <param name="Session">The session.</param>
        /// <param name="Room">The room.</param>
        /// <param name="Params">The parameters.</param>
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Callers who have neither the comandos_empresas right nor a company are dropped
            // silently, with no whisper.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) return;
            // Because && binds tighter than ||, the comandos_empresas right alone is enough.
            // Otherwise the caller must hold the paramedico job permission and be working
            // (Trabajando). Failing both ends the command without a message.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || Juego.EmpleoPermiso(Session, "paramedico") && Session.GetRoleplay().Trabajando)
            {
                // Params[0] is the command word, so exactly one username must follow it.
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :ambulancia %usuario%", 1);
                    return;
                }

                // The ambulance requirement applies only in rooms whose description contains
                // "auto". In any other room a paramedic can transfer a patient without Ambulancia
                // being set.
                if (!Session.GetRoleplay().Ambulancia && Room.Description.Contains("auto"))
                {
                    Session.SendWhisper("Necesitas estar en una ambulancia para trasladar a alguien.");
                    return;
                }

                string User = ((Params.Length >= 1) ? Params[1] : "");

                if (string.IsNullOrEmpty(User))
                {
                    Session.SendWhisper("No se encontro el usuario.", 1);
                }
                else
                {
                    GameClient UserSaport = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(User);
                    // Both players are looked up in the caller's current room, so a target who is
                    // online elsewhere comes back null and is reported as not found. Equal
                    // RoomUser references mean the caller named themself.
                    RoomUser vSession = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Username);
                    RoomUser vUserSaport = Session.GetHabbo().CurrentRoom.GetRoomUserManager().GetRoomUserByHabbo(User);
                    if (vSession == null || vUserSaport == null || vSession == vUserSaport)
                    {
                        Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                        return;
                    }

                    Point MyPoint2D = new Point(Session.GetHabbo().GetRoomUser().Coordinate.X, Session.GetHabbo().GetRoomUser().Coordinate.Y);
                    Point OtherPoint2D = new Point(UserSaport.GetHabbo().GetRoomUser().Coordinate.X, UserSaport.GetHabbo().GetRoomUser().Coordinate.Y);
                    // The distance is measured between the two players' room coordinates. Players
                    // farther apart than 2 fall through with no transfer.
                    double Distance = Juego.GetDistanceBetweenPoints2D(MyPoint2D, OtherPoint2D);

                    Random random = new Random();
                    // Random.Next excludes its upper bound, so Regalo falls in 1..99.
                    int Regalo = random.Next(1, 100);

                    if (Distance <= 2)
                    {
                        // Only a patient flagged Muerto, or with Vida below 1, is transferred.
                        // Anyone else gets the whisper in the else branch.
                        if (UserSaport.GetRoleplay().Muerto || UserSaport.GetRoleplay().Vida < 1)
                        {
                            // Regalo lies in 1..99, so this single value gives about a 1-in-99
                            // chance of the item gift. The credit branch below is tried only when
                            // this one misses.
                            if (Regalo == 83)
                            {
                                PlusEnvironment.GetGame().GetClientManager().CNN(Session, true, Session.GetHabbo().Username + " recibio un lingote por parte de un paciente.");
                                Juego.Chat(UserSaport, "*esto es para ti " + Session.GetHabbo().Username + "*", 6);
                                ItemData ItemData = null;
                                // The item definition is fetched by its id. If it is absent, or
                                // item creation returns null, the gift is skipped, but the CNN
                                // message and chat line above have already been sent.
                                if (PlusEnvironment.GetGame().GetItemManager().GetItem(532591, out ItemData))
                                {
                                    Item Item = ItemFactory.CreateFuckItem(ItemData, Session.GetHabbo(), "", "", 532591, 0, 0);
                                    if (Item != null)
                                    {
                                        // After the item is added to the inventory, three packets
                                        // follow: one notifies the client of the new furni, one
                                        // adds it to the list and one refreshes the list.
                                        Session.GetHabbo().GetInventoryComponent().TryAddItem(Item);

                                        Session.SendPacket(new FurniListNotificationComposer(Item.Id, 1));
                                        Session.SendPacket(new FurniListAddComposer(Item));
                                        Session.SendPacket(new FurniListUpdateComposer());
                                    }
                                }
                            }
                            else if (Regalo >= 56 && Regalo <= 59)
                            {
                                // Regalo values 56..59 are 4 of the 99 possible values, about 4%.
                                // Valor is then 10..299; for example, Regalo 57 with Valor 120
                                // adds 120 credits to the paramedic and sends the new balance.
                                int Valor = random.Next(10, 300);
                                Session.GetHabbo().Credits = Session.GetHabbo().Credits += Valor;
                                Session.SendPacket(new CreditBalanceComposer(Session.GetHabbo().Credits));
                                Juego.Chat(UserSaport, "*gracias por todo " + Session.GetHabbo().Username + ", toma estos " + Valor + " billetes*", 6);
                            }

                            // The patient's Paramedico flag is set before EnviarUsuario moves them
                            // to Juego.SalaHospital, so it is already in place during the move.
                            UserSaport.GetRoleplay().Paramedico = true;
                            Juego.EnviarUsuario(UserSaport, Juego.SalaHospital, "");
                            Juego.Chat(Session, "*transporto a " + UserSaport.GetHabbo().Username + " al hospital*", 11);

                            // Every transfer, with or without a gift, is announced on the hospital
                            // radio and gives the paramedic 10 experience and 5 achievement
                            // points.
                            PlusEnvironment.GetGame().GetClientManager().RadioHospital(Session, true, UserSaport.GetHabbo().Username + " ya fue trasladado al hospital por " + Session.GetHabbo().Username);

                            //Experiencia
                            NivelesRol.darExperiencia(Session, 10);

                            Session.GetHabbo().GetStats().AchievementPoints += 5;
                        }
                        else
                        {
                            Session.SendWhisper("Este usuario no necesita ser trasladado al hospital", 1);
                        }
                    }
                }
            }
        }
    }
}
