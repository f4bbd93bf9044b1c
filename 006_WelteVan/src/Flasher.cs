/*
 * Blinks something by alternating two caller-supplied callbacks on a Windows Forms timer, and
 * always leaves it in the on state. StartFlash calls f_on and starts the timer. Each tick
 * alternates f_off and f_on, counting one flash each time it returns to on, until flashLimit
 * flashes are done; the next tick then calls StopFlash. A negative limit keeps flashing until
 * StopFlash is called.
 */
using System;						// For EventArgs, EventHandler
using System.Windows.Forms;			// For Timer

namespace WelteVan
{
   public class Flasher
   {
      public delegate void Flash_Off();
      public delegate void Flash_On();

      Flash_On f_on;
      Flash_Off f_off;

      Timer flashTimer = new Timer();

      int flashCount;
      bool flashState = true;

      int flashLimit = 5;
      int flashInterval = 500;

      public Flasher(Flash_On fon, Flash_Off foff)
      {
         f_on = fon;
         f_off = foff;

         flashTimer.Interval = flashInterval;
         flashTimer.Tick += new System.EventHandler(this.Flash_Tick);
      }

      // The Flash_Tick method target of flashTimer events
      private void Flash_Tick(object sender, EventArgs e)
      {
         // A limit of 0 stops on the first tick, so f_off is never called.
         if (flashCount < flashLimit || flashLimit < 0)
         {
            if (flashState == true)
            {
               flashState = false;

               f_off();
            }
            else
            {
               // With a limit of 5, the on-ticks 2, 4, 6, 8 and 10 raise the count to 5, and tick
               // 11 stops. With a negative limit the count never moves.
               if(flashLimit > 0) flashCount++;

               flashState = true;
               f_on();
            }
         }
         else
         {
            StopFlash();
         }
      }

      public void StartFlash()
      {
         flashTimer.Enabled = true;
         flashTimer.Start();
         flashCount = 0;
         flashState = true;

         f_on();
      }

      public void StopFlash()
      {
         flashTimer.Stop();
         flashCount = 0;
         flashState = true;

         f_on();
      }

      public int FlashLimit
      {
         set
         {
            flashLimit = value;
         }
      }

      /// <summary>
      /// Also updates the live timer, so the change applies during a flash; FlashLimit does not
      /// reset the count.
      /// </summary>
      public int FlashInterval
      {
         set
         {
            flashInterval = value;
            flashTimer.Interval = value;
         }
      }
   }
}
