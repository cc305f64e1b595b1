namespace ZALNERO.Titan.Common.TitanHardware {
   using ZenveNo.GeneralHardware.Auxiliary;
   using System;

   /// <summary>Implements the <see cref="IMenuButtons"/> interface.
   /// It maps the menu buttons member to the impedance keyboard
   /// which is attached to the TEOAE analyser.</summary>
   internal class ImpedanceKeyboard : IMenuButtons {
      /// <summary>Gets the total count of menu items.</summary>
      public int MenuItemCount {
         // There is no menu-item count to report, so this throws.
         get { throw new NotSupportedException(); }
      }

      /// <summary>Change the menu button content.</summary>
      /// <param name="index">Index of the menubutton.</param>
      /// <param name="text">New content.</param> 
      public void SetMenuButtonContent(int index, string text, bool enabled) {
         throw new NotSupportedException();
      }

      /// <summary>Change all menu buttons content.</summary>
      /// <param name="texts">All new contents.</param> 
      public void SetMenuButtonsContent(string[] texts) {
         throw new NotSupportedException();
      }

      /// <summary>Gets the character bytes of the index button.</summary>
      /// <param name="index">Index of the button.</param>
      public string GetMenuButtonContent(int index) {
         throw new NotSupportedException();
      }

      /// <summary>Enables a menu button.</summary>
      /// <param name="index">Index of the button</param>
      public void EnableMenuButton(int index) {
         throw new NotSupportedException();
      }

      /// <summary>Disables a menu button.</summary>
      /// <param name="index">Index of the button</param>
      public void DisableMenuButton(int index) {
         throw new NotSupportedException();
      }

      /// <summary>Activates or deactivates the MenuButtonActivated event for the whole keyboard.</summary>
      /// <param name="index">Index of the button.</param>
      /// <param name="isActiv">True if active, false otherwise.</param>
      public void MenuButtonActivated(int index, bool isActiv) {
         throw new NotSupportedException();
      }


   }
}
