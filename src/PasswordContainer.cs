/*
 * Reads a PasswordBox's password on demand through a weak reference, so the container never keeps
 * the box alive.
 */
namespace Pritebex
{
    using System;
    using System.Windows.Controls;

    using Pritebex.Models;

    public class PasswordContainer: IPasswordContainer
    {
        private readonly WeakReference _box;

        public PasswordContainer(PasswordBox box)
        {
            if (box == null)
            {
                throw new ArgumentNullException("box");
            }

            this._box = new WeakReference(box);
        }

        public string Password
        {
            get
            {
                PasswordBox box = (PasswordBox)this._box.Target;
                // Once the box is collected this returns null, not an empty string.
                return box != null ? box.Password : null;
            }
        }
    }

}
