/*
 * Handles an escort chat command that links a nearby user to the caller. Only holders of the
 * "comandos_empresas" right pass. The target must be in the same room and less than 3 tiles away
 * on each axis. After an emote, a System.Timers.Timer with a 1 ms interval calls AnclarTimer on
 * each tick. AnclarTimer applies a job-based effect to both users and moves the target to a tile
 * next to the caller, matching the caller's body rotation. The timer stops itself once either user
 * can no longer be found in the room.
 */
using Plus.Communication.Packets.Outgoing.Rooms.Chat;
using Plus.HabboHotel.Roleplay;
using System;
using System.Timers;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class EscoltarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_policia_escoltar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Escoltar un usuario."; }
        }

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null) { return; }

            // Unlike the other police commands, a job permission alone does not pass this check.
            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas"))
            {
                if (Params.Length != 2)
                {
                    Session.SendWhisper("Uso del comando - :escoltar %usuario%");
                    return;
                }

                GameClients.GameClient TargetClient = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
                // The target's room user is looked up in this command's room, so a target in
                // another room gives null.
                RoomUser TargetUser = TargetClient != null ? Room.GetRoomUserManager().GetRoomUserByHabbo(TargetClient.GetHabbo().Id) : null;
                RoomUser Yo = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
                string NombreLugar = "auto";

                if (TargetClient == null || Yo == null || TargetUser == null || TargetClient.GetHabbo().Username == Session.GetHabbo().Username)
                {
                    Session.SendWhisper("No se encontro el usuario o eres tu mismo", 0);
                    return;
                }

                // The word used in the emote is "patrulla" for police, "ambulancia" for paramedics
                // and "auto" for anyone else.
                if (Juego.EmpleoPermiso(Session, "policia"))
                {
                    NombreLugar = "patrulla";
                }
                else if (Juego.EmpleoPermiso(Session, "paramedico"))
                {
                    NombreLugar = "ambulancia";
                }

                // For example, with the caller at (5,5), a target at (7,3) passes because both
                // differences are 2. A target at (8,5) is too far.
                if (TargetClient.GetHabbo().CurrentRoomId == Session.GetHabbo().CurrentRoomId && Math.Abs(Yo.X - TargetUser.X) < 3 && Math.Abs(Yo.Y - TargetUser.Y) < 3)
                {
                    TargetUser.TeleportEnabled = true;
                    Juego.Chat(Session, "Subio a " + Params[1] + " en la " + NombreLugar + "*", 37);

                    // A 1 ms repeating timer calls AnclarTimer over and over, until one of the
                    // two leaves the room.
                    System.Timers.Timer SussageTimer = new System.Timers.Timer();
                    // The handler captures Session, Room and Params. Each tick looks both users up
                    // again from these values.
                    SussageTimer.Elapsed += (sender, e) => AnclarTimer(sender, e, Session, Room, Params);
                    SussageTimer.Interval = 1;
                    SussageTimer.Enabled = true;
                }
                else Session.SendWhisper("El usuario esta demasiado lejos como para subirlo a la patrulla", 0);
            }
        }
        /// <summary>
        /// Runs on each timer tick, on a thread-pool thread, as System.Timers.Timer raises Elapsed.
        /// A tick lasting more than 1 ms can overlap the next one.
        /// </summary>
        public void AnclarTimer(object sender, ElapsedEventArgs e, GameClients.GameClient Session, Room Room, string[] Params)
        {
            GameClients.GameClient TargetClient2 = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Params[1]);
            // TargetUser2 is the caller's own room user. Objetivo is the escorted user, found
            // again by name on each tick.
            RoomUser TargetUser2 = Room.GetRoomUserManager().GetRoomUserByHabbo(Session.GetHabbo().Id);
            RoomUser Objetivo = TargetClient2 == null ? null : Room.GetRoomUserManager().GetRoomUserByHabbo(TargetClient2.GetHabbo().Id);

            // When either user is missing from the room, whether they left or went offline, the
            // timer stops for good.
            if (TargetUser2 == null || Objetivo == null)
            {
                ((System.Timers.Timer)sender).Stop();
                return;
            }

            // Effect 19 is used for police and 20 for paramedics. Callers with neither job get no
            // effect, but the target still follows.
            if (Juego.EmpleoPermiso(Session, "policia"))
            {
                TargetUser2.ApplyEffect(19);
                Objetivo.ApplyEffect(19);
            }
            else if (Juego.EmpleoPermiso(Session, "paramedico"))
            {
                TargetUser2.ApplyEffect(20);
                Objetivo.ApplyEffect(20);
            }

            // Body rotations 0 to 7 map to direction names. Any other value keeps the default
            // "down".
            string Direction = "down";
            if (TargetUser2.RotBody == 0) Direction = "up";
            if (TargetUser2.RotBody == 1) Direction = "up-right";
            if (TargetUser2.RotBody == 2) Direction = "right";
            if (TargetUser2.RotBody == 3) Direction = "right-down";
            if (TargetUser2.RotBody == 4) Direction = "down";
            if (TargetUser2.RotBody == 5) Direction = "down-left";
            if (TargetUser2.RotBody == 6) Direction = "left";
            if (TargetUser2.RotBody == 7) Direction = "left-up";

            int X = TargetUser2.X;
            int Y = TargetUser2.Y;
            // For each rotation the target moves one tile off the caller and takes the same
            // rotation. For example, with the caller at (10,10) and rotation 2, the target moves
            // to (9,10) with rotation 2.
            if (Direction == "up") { Objetivo.MoveTo(X, Y + 1); Objetivo.SetRot(0, false); }
            if (Direction == "up-right") { Objetivo.MoveTo(X - 1, Y + 1); Objetivo.SetRot(1, false); }
            if (Direction == "right") { Objetivo.MoveTo(X - 1, Y); Objetivo.SetRot(2, false); }
            if (Direction == "right-down") { Objetivo.MoveTo(X - 1, Y - 1); Objetivo.SetRot(3, false); }
            if (Direction == "down") { Objetivo.MoveTo(X, Y - 1); Objetivo.SetRot(4, false); }
            if (Direction == "down-left") { Objetivo.MoveTo(X + 1, Y - 1); Objetivo.SetRot(5, false); }
            if (Direction == "left") { Objetivo.MoveTo(X + 1, Y); Objetivo.SetRot(6, false); }
            if (Direction == "left-up") { Objetivo.MoveTo(X + 1, Y + 1); Objetivo.SetRot(7, false); }
        }
    }
}
