/*
 * Loads one sound file into a DirectSound secondary buffer on its own device. The device
 * cooperates through a hidden control that the class creates. Play starts the buffer only while
 * actif, which entendre sets, is true. dispose releases the buffer, the device and the control,
 * and Free calls dispose.
 */
using System;
using System.Windows.Forms;
using Borland.Delphi;

using Microsoft.DirectX;
using Microsoft.DirectX.DirectSound;
using Microsoft.DirectX.AudioVideoPlayback;


namespace u_sound
{
	[Borland.Delphi.TUnitName("u_sound")]
	public class c_sound
	{
		internal Audio AudioTrack;
		
		internal SecondaryBuffer Dsbuffer;
		
		internal Device sound_dev;
		
		internal Boolean actif;
		
		internal Control ctrl;
		
		public c_sound(String f_name)
		{
			actif = true;
			ctrl = new System.Windows.Forms.Control();
			sound_dev = new Device();
			// Setting the cooperative level needs a window, which the hidden control supplies.
			sound_dev.SetCooperativeLevel(ctrl, CooperativeLevel.Normal);
			Dsbuffer = new SecondaryBuffer(f_name, sound_dev);
		}
		
		public void Play()
		{
			if ( actif )
			{
				// Plays the buffer once with the default flags, without looping.
				Dsbuffer.Play(0, BufferPlayFlags.Default);
			}
		}
		
		/// <summary>
		/// Ignores actif, so the sound can be stopped even while it is disabled.
		/// </summary>
		public void Stop()
		{
			Dsbuffer.Stop();
		}
		
		public void dispose()
		{
			Dsbuffer.Dispose();
			Borland.Delphi.TObjectHelper.Free(sound_dev);
			ctrl.Dispose();
		}
		
		public void Free()
		{
			dispose();
		}
		
		public void entendre(Boolean _bool)
		{
			actif = _bool;
		}
	}
}
