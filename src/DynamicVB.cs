/*
 * Streams per-draw vertex data through one dynamic, write-only vertex buffer. Each Lock hands out
 * the next unused byte range, and SetVBStream binds the buffer at the start of the range from the
 * most recent Lock. When a request does not fit, the whole buffer is discarded and writing
 * restarts at byte zero, after growing the buffer if the request is larger than it. Device lost
 * and reset events release and rebuild the buffer.
 */
using System;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace SpringEmbedders
{
    public class DynamicVB
    {
        private int m_nSize;
        /// <summary>
        /// Bytes handed out since the last discard; the next Lock that fits starts here.
        /// </summary>
        private int m_nVBUsed;
	    private int m_nVBOffset;
        private VertexBuffer m_pVB;
        private Device m_pDevice;

        private void Create()
        {
            m_pVB = new VertexBuffer(m_pDevice, m_nSize, Usage.WriteOnly|Usage.Dynamic, VertexFormats.None, Pool.Default);
            m_nVBUsed = 0;
            m_nVBOffset = 0;
        }

        public DynamicVB(Device device, int nSize)
        {
            m_nSize = nSize;
            m_pDevice = device;
            m_pVB = null;
            m_nVBUsed = -1;
            m_pDevice.DeviceReset += new EventHandler(Restore);
            m_pDevice.DeviceLost += new EventHandler(Invalidate);
            Create();
        }
        private void Invalidate(Object sender, EventArgs e)
        {
            m_pVB.Dispose();
            m_pVB = null;
            Console.WriteLine("Invalidate DynamicVB");
        }
        private void Restore(Object sender, EventArgs e)
        {
            Create();
            Console.WriteLine("Restore DynamicVB");
        }        

        public GraphicsStream Lock(int nSize)
        {
            GraphicsStream pVertices = null;
            // Example: with 1024 bytes and 900 used, a 200-byte request does not fit the 124 left,
            // so the buffer is discarded and the range starts at 0.
            if (nSize > m_nSize - m_nVBUsed)
            {
                if (m_nSize < nSize)//new buffer required
                {
                    // A 3000-byte request on a 1024-byte buffer doubles the size to 2048, then
                    // 4096.
                    while (m_nSize < nSize)
                    {
                        m_nSize <<= 1;
                    }
                    m_pVB.Dispose();
                    Create();
                }
                pVertices=m_pVB.Lock(0,0,LockFlags.Discard);
                m_nVBUsed = 0;
            }
            else
            {
                pVertices = m_pVB.Lock(m_nVBUsed, nSize, LockFlags.NoOverwrite);
            }
            // Remembered so SetVBStream binds the range just handed out.
            m_nVBOffset = m_nVBUsed;
		    m_nVBUsed += nSize;

		    return pVertices;
        }


        public void Unlock()
        {
            m_pVB.Unlock();
        }

        public void SetVBStream(int nStride, int nStream)
        {
            m_pDevice.SetStreamSource(nStream, m_pVB, m_nVBOffset, nStride);
        }
    }
}
