/*
 * Pairs a render-target texture in the default pool with a same-sized system-memory texture, so
 * scenes drawn on the GPU can be read back by the CPU and CPU data can be uploaded to the GPU.
 * StartRender redirects the device to the GPU texture, and EndRender puts the saved targets back,
 * optionally copying the result down. In auto-lock mode the system-memory texture stays locked,
 * with its data exposed through GetLockedData, and is unlocked only around each copy. On device
 * loss only the default-pool texture is dropped and rebuilt, since the system-memory copy
 * survives.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Surface = Microsoft.DirectX.Direct3D.Surface;
using Device = Microsoft.DirectX.Direct3D.Device;
using Microsoft.DirectX;

namespace SpringEmbedders
{
    public class OffscreenRT
    {
        private int m_Xl;
        private int m_Yl;
        private Format m_Format;
        private Device m_Device;
        private Texture m_OffscreenSurface;
        private Texture m_GPUSurface;
        private Surface m_RTRestore;
        private Surface m_DepthRestore;
        private GraphicsStream m_Data;
        private bool m_AutoLock;
        private bool m_AutoRestore;
        private bool m_AutoUpdate;

        public OffscreenRT(Device device, int xl, int yl, Format format, bool autolock, bool autorestore, bool autoupdate)
        {
            m_Device = device;
            m_Xl = xl;
            m_Yl = yl;
            m_Format = format;
            m_AutoLock = autolock;
            m_AutoRestore = autorestore;
            m_AutoUpdate = autoupdate;

            CreateSurfaces();

            m_Device.DeviceReset += new EventHandler(Restore);
            m_Device.DeviceLost += new EventHandler(Invalidate);
        }
        private void Invalidate(Object sender, EventArgs e)
        {
            m_GPUSurface.Dispose();
            m_GPUSurface = null;
            Console.WriteLine("Invalidate RT");
        }
        private void Restore(Object sender, EventArgs e)
        {
            m_GPUSurface= new Texture(m_Device, m_Xl, m_Yl, 1, Usage.RenderTarget, m_Format, Pool.Default);
            // With auto-restore, the rebuilt texture is refilled from the system-memory copy, so
            // its content survives a device reset.
            if (m_AutoRestore)
                UpdateGPUSurface();
            Console.WriteLine("Restore RT");
        }

        public void StartRender()
        {
            // Saved so EndRender can restore them; StartRender and EndRender must be called in
            // pairs.
            m_RTRestore = m_Device.GetRenderTarget(0);
            m_DepthRestore = m_Device.DepthStencilSurface;

            Surface GPUTarget = m_GPUSurface.GetSurfaceLevel(0);
            m_Device.SetRenderTarget(0, GPUTarget);
            GPUTarget.Dispose();
            m_Device.DepthStencilSurface = null;
        }

        public void EndRender()
        {
            m_Device.SetRenderTarget(0, m_RTRestore);
            m_Device.DepthStencilSurface = m_DepthRestore;
            m_RTRestore.Dispose();
            m_DepthRestore.Dispose();

            if (m_AutoUpdate)
                UpdateOffscreenSurface();
        }

        public void UpdateGPUSurface()
        {
            // The system-memory texture must be unlocked before the device copies from it. In
            // auto-lock mode it is locked again afterwards, so any stream from an earlier Lock is
            // replaced.
            if (m_AutoLock || m_Data != null) Unlock();
            Surface GPUTarget = m_GPUSurface.GetSurfaceLevel(0);
            Surface OffscreenTarget = m_OffscreenSurface.GetSurfaceLevel(0);
            m_Device.UpdateSurface(OffscreenTarget, GPUTarget);
            GPUTarget.Dispose();
            OffscreenTarget.Dispose();
            if (m_AutoLock) Lock();
        }

        public void UpdateOffscreenSurface()
        {
            if (m_AutoLock || m_Data != null) Unlock();
            Surface GPUTarget = m_GPUSurface.GetSurfaceLevel(0);
            Surface OffscreenTarget = m_OffscreenSurface.GetSurfaceLevel(0);
            // Copies the rendered GPU texture down into system memory, the reverse of
            // UpdateGPUSurface.
            m_Device.GetRenderTargetData(GPUTarget, OffscreenTarget);
            GPUTarget.Dispose();
            OffscreenTarget.Dispose();
            if (m_AutoLock) Lock();
        }

        public Texture GetGPUSurface()
        {
            return m_GPUSurface;
        }
        public Texture GetOffscreenSurface()
        {
            return m_OffscreenSurface;
        }

        public GraphicsStream GetLockedData()
        {
            return m_Data;
        }

        public GraphicsStream Lock()
        {
            // Locks the whole top level. The stream stays valid until Unlock and is kept so that
            // GetLockedData and the update methods can see it.
            return m_Data = m_OffscreenSurface.LockRectangle(0, LockFlags.None);
        }
        public void Unlock()
        {
            m_OffscreenSurface.UnlockRectangle(0);
            m_Data = null;
        }

        public int GetXl()
        {
            return m_Xl;
        }

        public int GetYl()
        {
            return m_Yl;
        }

        private void CreateSurfaces()
        {
            m_OffscreenSurface = new Texture(m_Device, m_Xl, m_Yl, 1, Usage.None, m_Format, Pool.SystemMemory);
            m_GPUSurface = new Texture(m_Device, m_Xl, m_Yl, 1, Usage.RenderTarget, m_Format, Pool.Default);
            // In auto-lock mode the new system-memory texture starts out locked.
            if (m_AutoLock) m_Data = m_OffscreenSurface.LockRectangle(0, LockFlags.None);
        }

        /// <summary>
        /// The old textures are unlocked and disposed, and new ones are built at the new size.
        /// </summary>
        public void SetSize(int xl, int yl)
        {
            m_Xl = xl;
            m_Yl = yl;
            if (m_Data != null) Unlock();
            m_OffscreenSurface.Dispose();
            m_GPUSurface.Dispose();
            CreateSurfaces();
        }
    };    
}
