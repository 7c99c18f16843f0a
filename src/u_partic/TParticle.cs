/*
 * Keeps three particle lists (player, enemy and level-up), all drawn with the one mesh loaded in
 * the constructor, and moves each particle one step per render call. The add_part_* methods append
 * particles at a start point. For the player and enemy lists they also set a velocity that reaches
 * a point just past the destination in 25 to 74 calls. The matching render method draws each
 * particle, advances it, and removes it once its height leaves that list's allowed range. Height
 * is PosZ, which is passed as the Direct3D Y coordinate, so callers' (x, y) lie on the X-Z plane.
 * The render methods resize the arrays they walk while walking them, and Dispose frees the mesh
 * and textures that the render methods draw with.
 */
using System;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;



namespace u_partic
{
  [TUnitName("u_partic")]
  public partial class TParticle : IDisposable
  {
    /// <summary>
    /// Class-reference type passed as Self to the static TObject-style members at the end of the
    /// class.
    /// </summary>
    public class TParticleClass : TClass { }
    /// <summary>
    /// Shared by all three render methods; each particle is one DrawSubset(0) of this mesh, placed
    /// only by the world transform.
    /// </summary>
    internal Mesh particle_mesh = default (Mesh);
    
    /// <summary>
    /// particle_texture and part texture player particles while and after targeting; texture1 and
    /// texture2 do the same for enemy particles.
    /// </summary>
    internal Texture particle_texture = default (Texture);
    
    internal Texture part = default (Texture);
    
    internal Texture texture1 = default (Texture);
    
    internal Texture texture2 = default (Texture);
    
    /// <summary>
    /// Loaded from the same file as texture2 but as its own Texture object, so Dispose frees it
    /// separately.
    /// </summary>
    internal Texture texture_lvl = default (Texture);
    
    /// <summary>
    /// Player particles; starts empty, grows in add_part_player and shrinks as Render_player drops
    /// particles.
    /// </summary>
    internal particule[] t_tab_part = new particule[0];
    
    internal particule[] t_tab_part_enne = new particule[0];
    
    /// <summary>
    /// Starts null, unlike the other two lists; render_level_up treats null as zero particles, and
    /// Array.Resize in add_part_lvlup creates the array.
    /// </summary>
    internal particule[] t_tab_part_lvl;
    
    /// <summary>
    /// Set by the first Dispose so that later calls do not dispose the resources twice.
    /// </summary>
    protected internal bool Disposed_ = default (bool);
    
    /// <summary>
    /// Loads every graphics resource from relative paths under meshes, which resolve against the
    /// current working directory.
    /// </summary>
    public TParticle(Device dev)
    {
      this.particle_mesh = Mesh.FromFile(("meshes\\carre.x"), MeshFlags.SystemMemory, dev);
      this.particle_texture = TextureLoader.FromFile(dev, ("meshes\\particle.bmp"));
      this.part = TextureLoader.FromFile(dev, ("meshes\\pipi.bmp"));
      this.texture1 = TextureLoader.FromFile(dev, ("meshes\\texture.JPG"));
      this.texture2 = TextureLoader.FromFile(dev, ("meshes\\texture2.JPG"));
      this.texture_lvl = TextureLoader.FromFile(dev, ("meshes\\texture2.JPG"));
    }
    
    /// <summary>
    /// Each particle is drawn before it is stepped, so it appears at the position it had on entry
    /// to this call.
    /// </summary>
    public void Render_player(Device dev)
    {
      int n_part = 0;
      // Added to PosZ with a sign that flips from one loop pass to the next, so neighbouring
      // particles wobble in opposite directions; the sign restarts positive on every call.
      float n_propa = 0.00003f;
      int n_part_count = default (int);
      n_part_count = (this.t_tab_part == null) ? 0 : this.t_tab_part.Length;
      n_part = 0;
      n_propa = 0.00003f;
      
      while (n_part <= n_part_count - 1)
      {
        // PosZ is the height and goes into the Direct3D Y slot, while PosY becomes depth.
        dev.Transform.World = Matrix.Translation((t_tab_part[n_part].PosX), (t_tab_part[n_part].PosZ), (t_tab_part[n_part].PosY));
        
        if (t_tab_part[n_part].IsTargeting)
          dev.SetTexture(0, particle_texture);
        
        else
          dev.SetTexture(0, part);
        
        this.particle_mesh.DrawSubset(0);
        this.t_tab_part[n_part].PosX = ((t_tab_part[n_part].PosX) + (t_tab_part[n_part].delta_x));
        this.t_tab_part[n_part].PosY = ((t_tab_part[n_part].PosY) + (t_tab_part[n_part].delta_y));
        // Sinks by 0.002 per frame on top of delta_z; a targeting particle added at 0.6 with
        // delta_z 0 falls below 0.1 after roughly 250 frames.
        this.t_tab_part[n_part].PosZ = (float)((t_tab_part[n_part].PosZ) + (t_tab_part[n_part].delta_z) + (n_propa) - 0.002d);
        n_propa = -n_propa;
        
        // Swap-with-last removal: the last particle fills this slot and the array shrinks by one.
        // n_part is not advanced, so the moved particle is drawn and stepped in this same call. If
        // the removed particle is itself the last one, it copies onto itself and the loop ends.
        if ((this.t_tab_part[n_part].PosZ) < 0.1d || (this.t_tab_part[n_part].PosZ) > 2.5d)
        {
          t_tab_part[n_part] = t_tab_part[n_part_count - 1];
          n_part_count = n_part_count - 1;
          System.Array.Resize(ref t_tab_part, (n_part_count));
        }
        else
        {
          
          // Trunc rounds toward zero, so this fires when both the PosX and PosY differences from
          // the target lie in (-1, 1). It keeps firing on every frame that the particle stays that
          // close.
          if ((t_tab_part[n_part].IsTargeting) && Borland.Delphi.Units.System.Trunc(
            (double)((t_tab_part[n_part].PosX) - (t_tab_part[n_part].TargetX))) == 0L && 
                       Borland.Delphi.Units.System.Trunc((double)((t_tab_part[n_part].PosY) - (t_tab_part[n_part].TargetY))) == 0L)
          {
            // Random(600) gives 0..599, so each drift component lies in [-0.003, 0.00299].
            this.t_tab_part[n_part].delta_x = (float)((double)(Borland.Delphi.Units.System.Random(600) - 300) / 100000d);
            this.t_tab_part[n_part].delta_y = (float)((double)(Borland.Delphi.Units.System.Random(600) - 300) / 100000d);
            
            // Above height 2.0 the particle stops targeting and switches to the bounce rule below;
            // otherwise it gets an upward delta_z of 0.0 to 0.9.
            if ((this.t_tab_part[n_part].PosZ) > 2.0d)
              this.t_tab_part[n_part].IsTargeting = false;
            
            else
              this.t_tab_part[n_part].delta_z = (float)(Borland.Delphi.Units.System.Random(10) / 10.0d);
          }
          
          // Maps delta_z d to -d - 0.03, and applying this twice returns d. With d = 0.5 the steps
          // alternate 0.5 and -0.53, a net fall of 0.03 every two frames on top of the 0.002 sink.
          if (! (t_tab_part[n_part].IsTargeting))
            this.t_tab_part[n_part].delta_z = (float)(- (double) ((t_tab_part[n_part].delta_z)) - 0.03d);
          
          n_part = n_part + 1;
        }
      }
    }
    
    /// <summary>
    /// Runs the same draw, step and cull cycle as Render_player, with texture1/texture2, a wobble
    /// of 0.003 and a sink of 0.06 per frame. Reaching the target only re-rolls the sideways drift
    /// and leaves IsTargeting and delta_z unchanged.
    /// </summary>
    public void Render_ennemi(Device dev)
    {
      int n_part = 0;
      float n_propa = 0.003f;
      int n_part_count = default (int);
      n_part_count = (this.t_tab_part_enne == null) ? 0 : this.t_tab_part_enne.Length;
      n_part = 0;
      n_propa = 0.003f;
      
      while (n_part <= n_part_count - 1)
      {
        dev.Transform.World = Matrix.Translation((t_tab_part_enne[n_part].PosX), (t_tab_part_enne[n_part].PosZ), (t_tab_part_enne[n_part].PosY));
        
        if (t_tab_part_enne[n_part].IsTargeting)
          dev.SetTexture(0, texture1);
        
        else
          dev.SetTexture(0, texture2);
        
        this.particle_mesh.DrawSubset(0);
        this.t_tab_part_enne[n_part].PosX = ((t_tab_part_enne[n_part].PosX) + (t_tab_part_enne[n_part].delta_x));
        this.t_tab_part_enne[n_part].PosY = ((t_tab_part_enne[n_part].PosY) + (t_tab_part_enne[n_part].delta_y));
        // With delta_z 0, a particle starting at 0.6 drops about 0.06 per frame and is culled
        // below 0.1 on about the ninth frame.
        this.t_tab_part_enne[n_part].PosZ = (float)((t_tab_part_enne[n_part].PosZ) + (t_tab_part_enne[n_part].delta_z) + (n_propa) - 0.06d);
        n_propa = -n_propa;
        
        if ((this.t_tab_part_enne[n_part].PosZ) < 0.1d || (this.t_tab_part_enne[n_part].PosZ) > 2.5d)
        {
          t_tab_part_enne[n_part] = t_tab_part_enne[n_part_count - 1];
          n_part_count = n_part_count - 1;
          System.Array.Resize(ref t_tab_part_enne, (n_part_count));
        }
        else
        {
          
          if ((t_tab_part_enne[n_part].IsTargeting) && Borland.Delphi.Units.System.Trunc(
            (double)((t_tab_part_enne[n_part].PosX) - (t_tab_part_enne[n_part].TargetX))) == 0L && 
                         Borland.Delphi.Units.System.Trunc((double)((t_tab_part_enne[n_part].PosY) - (t_tab_part_enne[n_part].TargetY))) == 0L)
          {
            this.t_tab_part_enne[n_part].delta_x = (float)((double)(Borland.Delphi.Units.System.Random(600) - 300) / 100000d);
            this.t_tab_part_enne[n_part].delta_y = (float)((double)(Borland.Delphi.Units.System.Random(600) - 300) / 100000d);
          }
          
          if (! (t_tab_part_enne[n_part].IsTargeting))
            this.t_tab_part_enne[n_part].delta_z = (float)(- (double) ((t_tab_part_enne[n_part].delta_z)) - 0.03d);
          
          n_part = n_part + 1;
        }
      }
    }

    #region IDisposable Support
    /// <summary>
    /// Disposes the mesh and the five textures once and leaves the particle arrays as they are; the
    /// render methods draw with these objects, so they must not be called afterwards.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        Disposed_ = true;
        this.particle_mesh.Dispose();
        this.particle_texture.Dispose();
        this.part.Dispose();
        this.texture1.Dispose();
        this.texture2.Dispose();
        this.texture_lvl.Dispose();
      }
    }
    #endregion IDisposable Support

    
    /// <summary>
    /// Appends nbr particles at (x, y) with height 0.6, each heading toward (vx, vy) over a random
    /// 25 to 74 frames; an nbr of zero or less adds nothing.
    /// </summary>
    public void add_part_player(int nbr, int x, int y, int vx, int vy)
    {
      int n_part = (this.t_tab_part == null) ? 0 : this.t_tab_part.Length;
      int n_nbr_end;
      System.Array.Resize(ref t_tab_part, n_part + Math.Max(nbr, 0));
      double n_delta = 0.0d;
      n_nbr_end = (n_part) + (nbr) - 1;
      
      while (n_part <= n_nbr_end)
      {
        // Random(50) + 25 gives 25..74, the number of frames needed to cover the distance: with x
        // = 0, vx = 10 and n_delta = 50, delta_x is 0.2.
        n_delta = ((Borland.Delphi.Units.System.Random(50)) + (25));
        this.t_tab_part[n_part].PosX = (x);
        this.t_tab_part[n_part].PosY = (y);
        this.t_tab_part[n_part].PosZ = 0.6f;
        // The target is pushed half a unit past (vx, vy) along the direction of travel, so under
        // the one-unit arrival test the particle counts as arrived while still short: TargetX 10.5
        // is met once PosX exceeds 9.5. When vx equals x, TargetX is vx - 0.5 and delta_x is 0, so
        // the X test holds at once.
        if ((vx - x) > 0)
          this.t_tab_part[n_part].TargetX = (float)(vx + 0.5d);
        else
          this.t_tab_part[n_part].TargetX = (float)(vx - 0.5d);
        if ((vy - y) > 0)
          this.t_tab_part[n_part].TargetY = (float)(vy + 0.5d);
        else
          this.t_tab_part[n_part].TargetY = (float)(vy - 0.5d);
        this.t_tab_part[n_part].IsTargeting = true;
        this.t_tab_part[n_part].delta_x = (float)((vx - x) / n_delta);
        this.t_tab_part[n_part].delta_y = (float)((vy - y) / n_delta);
        this.t_tab_part[n_part].delta_z = 0.0f;
        
        n_part = n_part + 1;
      }
    }

    
    /// <summary>
    /// Same set-up as add_part_player, but for the enemy list.
    /// </summary>
    public void add_part_ennemi(int nbr, int x, int y, int vx, int vy)
    {
      int n_part = (this.t_tab_part_enne == null) ? 0 : this.t_tab_part_enne.Length;
      int n_nbr_end;
      System.Array.Resize(ref t_tab_part_enne, n_part + Math.Max(nbr, 0));
      double n_delta = 0.0d;
      n_nbr_end = (n_part) + (nbr) - 1;
      
      while (n_part <= n_nbr_end)
      {
        n_delta = ((Borland.Delphi.Units.System.Random(50)) + (25));
        this.t_tab_part_enne[n_part].PosX = (x);
        this.t_tab_part_enne[n_part].PosY = (y);
        this.t_tab_part_enne[n_part].PosZ = 0.6f;
        if ((vx - x) > 0)
          this.t_tab_part_enne[n_part].TargetX = (float)(vx + 0.5d);
        else
          this.t_tab_part_enne[n_part].TargetX = (float)(vx - 0.5d);
        if ((vy - y) > 0)
          this.t_tab_part_enne[n_part].TargetY = (float)(vy + 0.5d);
        else
          this.t_tab_part_enne[n_part].TargetY = (float)(vy - 0.5d);
        this.t_tab_part_enne[n_part].IsTargeting = true;
        this.t_tab_part_enne[n_part].delta_x = (float)((vx - x) / n_delta);
        this.t_tab_part_enne[n_part].delta_y = (float)((vy - y) / n_delta);
        this.t_tab_part_enne[n_part].delta_z = 0.0f;
        
        n_part = n_part + 1;
      }
    }
    
    /// <summary>
    /// Raises level-up particles by about 0.03 per frame, with random jitter on all three axes, and
    /// removes each once its height passes 4.0. There is no lower bound, and TargetX, TargetY and
    /// IsTargeting are not read here.
    /// </summary>
    public void render_level_up(Device dev)
    {
      int n_part = 0;
      float n_propa = 0.003f;
      int n_part_count = default (int);
      n_part_count = (this.t_tab_part_lvl == null) ? 0 : this.t_tab_part_lvl.Length;
      n_part = 0;
      n_propa = 0.003f;
      
      while (n_part <= n_part_count - 1)
      {
        dev.Transform.World = Matrix.Translation((t_tab_part_lvl[n_part].PosX), (t_tab_part_lvl[n_part].PosZ), (t_tab_part_lvl[n_part].PosY));
        dev.SetTexture(0, texture_lvl);
        this.particle_mesh.DrawSubset(0);
        // Random(15) - 7.5 ranges from -7.5 to 6.5, so the jitter on each axis lies between -0.025
        // and about 0.0217 and averages about -0.0017.
        this.t_tab_part_lvl[n_part].PosX = (float)(((t_tab_part_lvl[n_part].PosX) + (t_tab_part_lvl[n_part].delta_x)) + ((double)(Borland.Delphi.Units.System.Random(15) - 7.5) / 300d));
        this.t_tab_part_lvl[n_part].PosY = (float)(((t_tab_part_lvl[n_part].PosY) + (t_tab_part_lvl[n_part].delta_y)) + ((double)(Borland.Delphi.Units.System.Random(15) - 7.5) / 300d));
        // After the downward jitter bias, the net rise is about 0.028 per frame, so a particle
        // starting at height 0 lasts roughly 140 frames.
        this.t_tab_part_lvl[n_part].PosZ = (float)(((t_tab_part_lvl[n_part].PosZ) + (t_tab_part_lvl[n_part].delta_z) + (n_propa) + ((double)(Borland.Delphi.Units.System.Random(15) - 7.5) / 300d)));
        n_propa = -n_propa;
        
        // Removal uses the array length, which equals n_part_count here because both shrink
        // together; the moved last element is processed on the next pass.
        if ((this.t_tab_part_lvl[n_part].PosZ) > 4.0d)
        {
          t_tab_part_lvl[n_part] = t_tab_part_lvl[t_tab_part_lvl.Length - 1];
          n_part_count = n_part_count - 1;
          System.Array.Resize(ref t_tab_part_lvl, (t_tab_part_lvl.Length - 1));
        }
        else
          n_part = n_part + 1;
      }
    }

    /// <summary>
    /// Appends nbr particles at (x, y) on height 0 with no sideways speed and a delta_z of 0.03;
    /// all their later motion comes from render_level_up.
    /// </summary>
    public void add_part_lvlup(int nbr, int x, int y, int vx, int vy)
    {
      int n_part = (this.t_tab_part_lvl == null) ? 0 : this.t_tab_part_lvl.Length;
      int n_nbr_end;
      System.Array.Resize(ref t_tab_part_lvl, n_part + Math.Max(nbr, 0));
      n_nbr_end = (n_part) + (nbr) - 1;
      
      while (n_part <= n_nbr_end)
      {
        Borland.Delphi.Units.System.Random(50);
        this.t_tab_part_lvl[n_part].PosX = (x);
        this.t_tab_part_lvl[n_part].PosY = (y);
        this.t_tab_part_lvl[n_part].PosZ = 0.0f;
        if ((vx - x) > 0)
          this.t_tab_part_lvl[n_part].TargetX = (float)(vx + 0.5d);
        else
          this.t_tab_part_lvl[n_part].TargetX = (float)(vx - 0.5d);
        if ((vy - y) > 0)
          this.t_tab_part_lvl[n_part].TargetY = (float)(vy + 0.5d);
        else
          this.t_tab_part_lvl[n_part].TargetY = (float)(vy - 0.5d);
        this.t_tab_part_lvl[n_part].IsTargeting = true;
        this.t_tab_part_lvl[n_part].delta_x = 0.0f;
        this.t_tab_part_lvl[n_part].delta_y = 0.0f;
        this.t_tab_part_lvl[n_part].delta_z = 0.03f;
        
        n_part = n_part + 1;
      }
    }
    
    /// <summary>
    /// Free and the Delphi TObject-style members below forward to TObjectHelper, passing either
    /// this instance or the class reference Self.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    
    
    public TClass ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    
    public static string ClassName(TParticle.TParticleClass Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    
    public static bool ClassNameIs(TParticle.TParticleClass Self, string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    
    public static TClass ClassParent(TParticle.TParticleClass Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    
    public static System.Type ClassInfo(TParticle.TParticleClass Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    
    public static bool InheritsFrom(TParticle.TParticleClass Self, TClass AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    public static System.Reflection.MemberInfo MethodAddress(TParticle.TParticleClass Self, string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    public static string MethodName(TParticle.TParticleClass Self, System.Reflection.MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress(string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }
  }

  /// <summary>
  /// Holds one particle's state in world units, with PosZ as the height.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  [TUnitName("u_partic")]
  public struct particule
  {
    public float PosX;
    public float PosY;
    public float PosZ;
    /// <summary>
    /// Arrival point tested by Render_player and Render_ennemi; the add_part_* methods place it
    /// half a unit beyond the requested destination.
    /// </summary>
    public float TargetX;
    public float TargetY;
    /// <summary>
    /// Per-frame steps that the render methods add to PosX, PosY and PosZ.
    /// </summary>
    public float delta_x;
    public float delta_y;
    public float delta_z;
    /// <summary>
    /// While true the particle flies toward its target; Render_player clears it when the particle
    /// is above height 2.0 after arrival.
    /// </summary>
    public bool IsTargeting;
  }
}
