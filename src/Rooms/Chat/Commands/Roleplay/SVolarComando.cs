/*
 * Lets a player board one of their own planes that is parked on the exact tile where they stand,
 * in a room whose description contains "avion". After a series of state checks and a "volar"
 * cooldown check, it scans ObAviones for a plane whose room and X, Y and Z all match the player's
 * position. It equips that plane, applies its effect and sets Volando. It then removes the plane's
 * parked furniture from the room, sets the plane's SalaId to 0 and stores it with GuardarAviones.
 * A plane with Estado below 1 is refused, and a plane with no fuel is boarded but leaves the user
 * unable to walk.
 */
using Plus.HabboHotel.GameClients;
using System;
using System.Linq;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.Database.Interfaces;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    internal class SVolarComando : IChatCommand
    {
        public string PermissionRequired => "comando_aviones_svolar";
        public string Parameters => "";
        public string Description => "Volar avion.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Contains is case-sensitive and matches substrings, so a description such as
            // "aviones" also passes.
            if (!Room.Description.Contains("avion"))
            {
                Session.SendWhisper("En esta sala no se puede volar.", 1);
                return;
            }
            // Players who are arrested, handcuffed, frozen or dead cannot board.
            if (Session.GetRoleplay().Arrestado || Session.GetRoleplay().Esposado || Session.GetHabbo().GetRoomUser().Frozen || Session.GetRoleplay().Muerto)
            {
                Session.SendWhisper("No puedes hacer esto ahora.");
                return;
            }
            if (Session.GetRoleplay().AutoEquipado != null || Session.GetRoleplay().Conduciendo)
            {
                Session.SendWhisper("No puedes volar un avion cuando estas conduciendo.", 1);
                return;
            }
            if (Session.GetRoleplay().AvionEquipado != null || Session.GetRoleplay().Volando)
            {
                Session.SendWhisper("Ya estas volando un avion.", 1);
                return;
            }

            // The "volar" key is the same one the other flying command uses, so either command
            // blocks both while the count is positive. That command sets it to 600; this one sets
            // it to 15.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("volar"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("volar", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["volar"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["volar"] + "/15]", 1);
                return;
            }

            if (Session.GetRoleplay().Empresa != null)
            {
                // Only police, SWAT and paramedic jobs on shift are blocked; other employed
                // players pass.
                if ((Juego.EmpleoPermiso(Session, "policia") || Juego.EmpleoPermiso(Session, "swat") || Juego.EmpleoPermiso(Session, "paramedico")) && Session.GetRoleplay().Trabajando)
                {
                    Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                    return;
                }
            }

            // Being in any of these service vehicles also blocks boarding, whatever the player's
            // job.
            if (Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat)
            {
                Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1);
                return;
            }

            // This check refuses an equipped weapon; its car conditions repeat the earlier check.
            if (Session.GetRoleplay().ArmaEquipada != null || Session.GetRoleplay().AutoEquipado != null || Session.GetRoleplay().Conduciendo)
            {
                Session.SendWhisper("Retira tu arma antes.", 1);
                return;
            }

            RoomUser User = Session.GetHabbo().GetRoomUser();
            Item furniOen = null;

            foreach (RolAviones r in Session.GetRoleplay().ObAviones)
            {
                // The position must match exactly, including Z, and only planes in the current
                // room qualify.
                if (r.SalaId == Session.GetHabbo().CurrentRoomId && r.PosX == User.X && r.PosY == User.Y && r.PosZ == User.Z)
                {
                    Session.GetRoleplay().AvionEquipado = r;
                    // Estado below 1 unequips the plane and returns before the cooldown is set.
                    if (Session.GetRoleplay().AvionEquipado.Estado < 1)
                    {
                        Session.SendWhisper("Tu auto esta destrozado debes repararlo para poder usarlo", 1);
                        Session.GetRoleplay().AvionEquipado = null;
                        Session.GetRoleplay().Volando = false;
                        return;
                    }
                    // With no fuel the player still boards, but walking is disabled, so they
                    // cannot move.
                    if (Session.GetRoleplay().AvionEquipado.Combustible < 1)
                    {
                        Session.GetHabbo().Effects().ApplyEffect(r.Efecto);
                        Session.GetRoleplay().Volando = true;
                        User.CanWalk = false;
                        User.SetStep = false;
                        User.IsWalking = false;
                        Juego.Chat(Session, "*se sube a su " + r.Avion + "*", 25);
                        Session.SendWhisper("Tu auto no tiene combustible por lo que no podra avanzar", 1);
                        Session.SendWhisper("Puedes recargar gasolina con el comando :combustible %cantidad% pero te costara el doble", 1);
                    }
                    else
                    {
                        Session.GetHabbo().Effects().ApplyEffect(r.Efecto);
                        Session.GetRoleplay().Volando = true;
                        Juego.Chat(Session, "*se sube a su " + r.Avion + "*", 25);
                        Session.SendWhisper("Tu automovil ahora tiene " + r.Combustible + " litros de combustible", 1);
                        // The low-fuel warning fires at 5 litres or less; for example, exactly 5
                        // triggers it.
                        if (r.Combustible <= 5)
                        {
                            Session.SendWhisper("Ya solo le quedan " + r.Combustible + " litros de combustible a tu auto, dberias dirigirte a la gasolineria", 1);
                        }
                    }
                    // ToList() copies the items before the loop, so removing one inside the loop
                    // does not change the sequence being enumerated.
                    foreach(Item Objeto in Session.GetHabbo().CurrentRoom.GetRoomItemHandler().GetWallAndFloor.ToList())
                    {
                        furniOen = Objeto;
                        // Only the furniture with the plane's FurniId, room and saved position is
                        // removed.
                        if (furniOen.BaseItem == r.FurniId && furniOen.RoomId == r.SalaId && furniOen.GetX == r.PosX && furniOen.GetY == r.PosY && furniOen.GetZ == r.PosZ)
                            Juego.QuitarFurni(Session, furniOen, false, null, false, 0);
                    }
                    // The plane has left its spot.
                    r.SalaId = 0;
                    // Stores SalaId = 0, so the plane is no longer recorded as parked in a room.
                    Session.GetRoleplay().GuardarAviones(r);
                }
            }

             // This is set on every path that reaches the end, including when no plane matched the
             // tile.
             Session.GetRoleplay().MultiplesColisiones["volar"] = 15;
             Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
