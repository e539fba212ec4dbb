// SpringEmbedders.fx: every drawing of Graph, and its GPU simulation (shader model 3.0).
//
// Layout coordinates, as Graph.Node holds them: Euclidean is the plane (x, y); Spheric is
// (longitude, polar angle) on the unit sphere with y as the polar axis; Hyperbolic is a point of
// the unit disk, shown with hyperbolicCenter moved to the origin.
//
// The GPU path keeps node i's position in texel (i mod 32, i div 32) of the 32x32 nodes texture,
// empty texels holding INVALID_NODE, and writes every result into a G32R32F target.

#define EUCLIDEAN 0
#define SPHERIC 1
#define HYPERBOLIC 2
#define NODES_TEX_SIZE 32
#define INVALID_NODE -1e+30
#define PI 3.14159265

float4x4 matWorld;
float4x4 matVP;
float4x4 matView;
float4 color;
float2 hyperbolicCenter;
float psize;
float2 mouseScreenPos;      // in clip space, y up
float2 viewportSize;        // in pixels, to measure picking distances as Graph does
float2 rtSize;              // size of the target that a picking stage writes
texture nodesTex;
texture pickIntermediate;
texture forcesTex;
float k;                    // KOpt * ForceScale
float maxNodeMove;
float dTime;

sampler nodesSampler = sampler_state
{
    Texture = <nodesTex>;
    MinFilter = Point; MagFilter = Point; MipFilter = None;
    AddressU = Clamp; AddressV = Clamp;
};

sampler pickSampler = sampler_state
{
    Texture = <pickIntermediate>;
    MinFilter = Point; MagFilter = Point; MipFilter = None;
    AddressU = Clamp; AddressV = Clamp;
};

sampler forcesSampler = sampler_state
{
    Texture = <forcesTex>;
    MinFilter = Point; MagFilter = Point; MipFilter = None;
    AddressU = Clamp; AddressV = Clamp;
};

//--------------------------------------------------------------------------------------------
// Geometry, as Graph.Node computes it
//--------------------------------------------------------------------------------------------

float2 cmul(float2 a, float2 b) { return float2(a.x * b.x - a.y * b.y, a.x * b.y + a.y * b.x); }
float2 cdiv(float2 a, float2 b) { return float2(a.x * b.x + a.y * b.y, a.y * b.x - a.x * b.y) / dot(b, b); }
float2 conj(float2 a) { return float2(a.x, -a.y); }

// A zero vector stays zero, as Vector2.Normalize leaves it.
float2 safeNormalize(float2 v)
{
    float l = length(v);
    return l == 0 ? v : v / l;
}

// Graph.Node.toWorld
float3 toWorld(float2 p, uniform int layoutType)
{
    if (layoutType == SPHERIC)
        return float3(cos(p.x) * sin(p.y), cos(p.y), sin(p.x) * sin(p.y));
    if (layoutType == HYPERBOLIC)
        return float3(cdiv(p - hyperbolicCenter, float2(1, 0) - cmul(conj(hyperbolicCenter), p)), 0);
    return float3(p, 0);
}

// Graph.Node.invWorld for the spheric layout
float2 invWorldSpheric(float3 pos)
{
    pos = normalize(pos);
    float longitude = atan2(pos.z, pos.x);
    if (longitude < 0)
        longitude += 2 * PI;
    return float2(fmod(longitude, 2 * PI), acos(clamp(pos.y, -1, 1)));
}

// Graph.Node.u() and v(): the tangent basis at p on the sphere, fixed at the poles.
float3 tangentU(float2 p)
{
    if (p.y == 0 || p.y == PI)
        return float3(1, 0, 0);
    return normalize(float3(-sin(p.x) * sin(p.y), 0, cos(p.x) * sin(p.y)));
}

float3 tangentV(float2 p)
{
    if (p.y == 0)
        return float3(0, 0, -1);
    if (p.y == PI)
        return float3(0, 0, 1);
    return normalize(float3(cos(p.x) * cos(p.y), -sin(p.y), sin(p.x) * cos(p.y)));
}

// Graph.Node.toTangent: the tangent vector at p toward q.
float2 toTangent(float2 p, float2 q, uniform int layoutType)
{
    if (layoutType == SPHERIC)
    {
        float3 pn = toWorld(q, SPHERIC);
        float2 t = safeNormalize(float2(dot(pn, tangentU(p)), dot(pn, tangentV(p))));
        float cosGamma = sin(p.y) * sin(q.y) * cos(q.x - p.x) + cos(p.y) * cos(q.y);
        return t * acos(clamp(cosGamma, -1, 1));
    }
    if (layoutType == HYPERBOLIC)
    {
        float2 projected = cdiv(q - p, float2(1, 0) - cmul(conj(p), q));
        float r = length(projected);
        if (r != 0)
            projected = projected / r * log(max((1 + r) / (1 - r), 0.000001));
        return projected;
    }
    return p - q;
}

// Graph.Node.moveTangentOffset: p moved by the tangent offset t.
float2 moveTangentOffset(float2 p, float2 t, uniform int layoutType)
{
    if (layoutType == SPHERIC)
    {
        if (length(t) == 0)
            return p;
        float3 t0 = normalize(float3(-t.y, t.x, 0));
        float3 axis = normalize(tangentU(p) * t0.x + tangentV(p) * t0.y);
        float angle = -length(t);
        float3 w = toWorld(p, SPHERIC);
        // Matrix.RotationAxis applied to a row vector: a turn by the right-hand rule.
        return invWorldSpheric(w * cos(angle) + axis * dot(axis, w) * (1 - cos(angle)) + cross(axis, w) * sin(angle));
    }
    if (layoutType == HYPERBOLIC)
    {
        float2 jt = -t;
        float a = length(jt);
        float2 t3 = jt;
        if (a != 0)
            t3 = jt / a * abs((1 - exp(a)) / (1 + exp(a)));
        return cdiv(-t3 - p, -cmul(conj(p), t3) - float2(1, 0));
    }
    return p + t;
}

//--------------------------------------------------------------------------------------------
// Drawing
//--------------------------------------------------------------------------------------------

struct NodeOut
{
    float4 pos : POSITION;
    float4 col : COLOR0;
    float2 tex : TEXCOORD0;
    float size : PSIZE;
};

struct EdgeOut
{
    float4 pos : POSITION;
    float4 col : COLOR0;
};

NodeOut nodeVertex(float2 p, float4 col, uniform int layoutType)
{
    NodeOut o;
    float4 world = mul(float4(toWorld(p, layoutType), 1), matWorld);
    o.pos = mul(world, matVP);
    o.col = col;
    o.tex = 0;
    // psize over the camera distance, the diameter in pixels that Graph's picking assumes.
    o.size = psize / mul(world, matView).z;
    return o;
}

EdgeOut edgeVertex(float2 p, float4 col, uniform int layoutType)
{
    EdgeOut o;
    o.pos = mul(mul(float4(toWorld(p, layoutType), 1), matWorld), matVP);
    o.col = col;
    return o;
}

float2 nodeTexel(float index)
{
    return float2(fmod(index, NODES_TEX_SIZE), floor(index / NODES_TEX_SIZE));
}

float2 fetchNode(float index)
{
    return tex2Dlod(nodesSampler, float4((nodeTexel(index) + 0.5) / NODES_TEX_SIZE, 0, 0)).rg;
}

NodeOut VS_Nodes(float2 p : POSITION, float4 col : COLOR0, uniform int layoutType) { return nodeVertex(p, col, layoutType); }
EdgeOut VS_Edges(float2 p : POSITION, float4 col : COLOR0, uniform int layoutType) { return edgeVertex(p, col, layoutType); }
NodeOut VS_NodesGPU(float index : TEXCOORD0, float4 col : COLOR0, uniform int layoutType) { return nodeVertex(fetchNode(index), col, layoutType); }
EdgeOut VS_EdgesGPU(float index : TEXCOORD0, float4 col : COLOR0, uniform int layoutType) { return edgeVertex(fetchNode(index), col, layoutType); }

float4 VS_Layout(float3 p : POSITION) : POSITION
{
    return mul(mul(float4(p, 1), matWorld), matVP);
}

// A round point sprite.
float4 PS_Node(float4 col : COLOR0, float2 tex : TEXCOORD0) : COLOR
{
    clip(0.25 - dot(tex - 0.5, tex - 0.5));
    return col;
}

float4 PS_VertexColor(float4 col : COLOR0) : COLOR { return col; }
float4 PS_Color() : COLOR { return color; }

technique Layout { pass P0 { VertexShader = compile vs_2_0 VS_Layout(); PixelShader = compile ps_2_0 PS_Color(); } }

// Pretransformed screen positions (the helper lines) and full target quads.
technique ProjColor { pass P0 { VertexShader = NULL; PixelShader = compile ps_2_0 PS_Color(); } }
technique FullscreenQuad
{
    pass P0
    {
        AlphaBlendEnable = false; AlphaTestEnable = false; ZEnable = false;
        VertexShader = NULL; PixelShader = compile ps_2_0 PS_Color();
    }
}

technique EuclideanNodes { pass P0 { VertexShader = compile vs_2_0 VS_Nodes(EUCLIDEAN); PixelShader = compile ps_2_0 PS_Node(); } }
technique SphericNodes { pass P0 { VertexShader = compile vs_2_0 VS_Nodes(SPHERIC); PixelShader = compile ps_2_0 PS_Node(); } }
technique HyperbolicNodes { pass P0 { VertexShader = compile vs_2_0 VS_Nodes(HYPERBOLIC); PixelShader = compile ps_2_0 PS_Node(); } }

technique EuclideanEdges { pass P0 { VertexShader = compile vs_2_0 VS_Edges(EUCLIDEAN); PixelShader = compile ps_2_0 PS_VertexColor(); } }
technique SphericEdges { pass P0 { VertexShader = compile vs_2_0 VS_Edges(SPHERIC); PixelShader = compile ps_2_0 PS_VertexColor(); } }
technique HyperbolicEdges { pass P0 { VertexShader = compile vs_2_0 VS_Edges(HYPERBOLIC); PixelShader = compile ps_2_0 PS_VertexColor(); } }

technique EuclideanNodesGPU { pass P0 { VertexShader = compile vs_3_0 VS_NodesGPU(EUCLIDEAN); PixelShader = compile ps_3_0 PS_Node(); } }
technique SphericNodesGPU { pass P0 { VertexShader = compile vs_3_0 VS_NodesGPU(SPHERIC); PixelShader = compile ps_3_0 PS_Node(); } }
technique HyperbolicNodesGPU { pass P0 { VertexShader = compile vs_3_0 VS_NodesGPU(HYPERBOLIC); PixelShader = compile ps_3_0 PS_Node(); } }

technique EuclideanEdgesGPU { pass P0 { VertexShader = compile vs_3_0 VS_EdgesGPU(EUCLIDEAN); PixelShader = compile ps_3_0 PS_VertexColor(); } }
technique SphericEdgesGPU { pass P0 { VertexShader = compile vs_3_0 VS_EdgesGPU(SPHERIC); PixelShader = compile ps_3_0 PS_VertexColor(); } }
technique HyperbolicEdgesGPU { pass P0 { VertexShader = compile vs_3_0 VS_EdgesGPU(HYPERBOLIC); PixelShader = compile ps_3_0 PS_VertexColor(); } }

//--------------------------------------------------------------------------------------------
// GPU simulation: Graph.updateLayoutGPU
//--------------------------------------------------------------------------------------------

struct PointOut
{
    float4 pos : POSITION;
    float2 data : TEXCOORD0;
    float size : PSIZE;
};

// A one-pixel point on texel (x, y) of a target of the given size; the data goes along.
PointOut pointAt(float2 texel, float2 size, float2 data)
{
    PointOut o;
    o.pos = float4(2 * texel.x / size.x - 1, 1 - 2 * texel.y / size.y, 0, 1);
    o.data = data;
    o.size = 1;
    return o;
}

// (node index, second index): drawn on the node's texel of the forces target.
PointOut VS_Force(float node : TEXCOORD0, float other : TEXCOORD1)
{
    return pointAt(nodeTexel(node), NODES_TEX_SIZE, float2(node, other));
}

// Repulsion k*k/d on the node from every node in one line of the nodes texture.
float4 PS_SumRepulsion(float2 data : TEXCOORD0, uniform int layoutType) : COLOR
{
    float2 p = fetchNode(data.x);
    float2 f = 0;
    [loop] for (int i = 0; i < NODES_TEX_SIZE; i++)
    {
        float index = data.y * NODES_TEX_SIZE + i;
        float2 q = fetchNode(index);
        if (index != data.x && q.x != INVALID_NODE)
        {
            float2 vx = toTangent(p, q, layoutType);
            float d = length(vx);
            f += vx * (1 / d) * (k * k / d);
        }
    }
    return float4(f, 0, 0);
}

// Attraction -d*d/k on the node from the other end of one edge.
float4 PS_AddAttraction(float2 data : TEXCOORD0, uniform int layoutType) : COLOR
{
    float2 vx = toTangent(fetchNode(data.x), fetchNode(data.y), layoutType);
    float d = length(vx);
    return float4(vx * (1 / d) * (-d * d / k), 0, 0);
}

// Each node moved by its force, capped at maxNodeMove, times dTime; empty texels stay empty.
float4 PS_MoveNodes(float2 vpos : VPOS, uniform int layoutType) : COLOR
{
    float4 uv = float4((vpos + 0.5) / NODES_TEX_SIZE, 0, 0);
    float2 p = tex2Dlod(nodesSampler, uv).rg;
    if (p.x == INVALID_NODE)
        return float4(p, 0, 0);
    float2 f = tex2Dlod(forcesSampler, uv).rg;
    float size = min(length(f), maxNodeMove);
    return float4(moveTangentOffset(p, safeNormalize(f) * size * dTime, layoutType), 0, 0);
}

#define SUM_STATES AlphaBlendEnable = true; SrcBlend = One; DestBlend = One; BlendOp = Add; AlphaTestEnable = false; ZEnable = false; CullMode = None
#define MOVE_STATES AlphaBlendEnable = false; AlphaTestEnable = false; ZEnable = false; CullMode = None

technique SumRepulsionEuclidean { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_SumRepulsion(EUCLIDEAN); } }
technique SumRepulsionSpheric { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_SumRepulsion(SPHERIC); } }
technique SumRepulsionHyperbolic { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_SumRepulsion(HYPERBOLIC); } }

technique AddAttractionEuclidean { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_AddAttraction(EUCLIDEAN); } }
technique AddAttractionSpheric { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_AddAttraction(SPHERIC); } }
technique AddAttractionHyperbolic { pass P0 { SUM_STATES; VertexShader = compile vs_3_0 VS_Force(); PixelShader = compile ps_3_0 PS_AddAttraction(HYPERBOLIC); } }

technique MoveNodesEuclidean { pass P0 { MOVE_STATES; VertexShader = NULL; PixelShader = compile ps_3_0 PS_MoveNodes(EUCLIDEAN); } }
technique MoveNodesSpheric { pass P0 { MOVE_STATES; VertexShader = NULL; PixelShader = compile ps_3_0 PS_MoveNodes(SPHERIC); } }
technique MoveNodesHyperbolic { pass P0 { MOVE_STATES; VertexShader = NULL; PixelShader = compile ps_3_0 PS_MoveNodes(HYPERBOLIC); } }

//--------------------------------------------------------------------------------------------
// GPU picking: Graph.pickNodeGPU. Results are (texel index, distance in pixels), -1 for none.
//--------------------------------------------------------------------------------------------

// The line index: drawn on texel (line, 0) of the target.
PointOut VS_Pick(float lineIndex : TEXCOORD0)
{
    return pointAt(float2(lineIndex, 0), rtSize, lineIndex);
}

// The node of one line of the nodes texture nearest to the mouse on screen.
float4 PS_PickFirst(float2 data : TEXCOORD0, uniform int layoutType) : COLOR
{
    float best = -1, bestDist = -1;
    [loop] for (int i = 0; i < NODES_TEX_SIZE; i++)
    {
        float index = data.x * NODES_TEX_SIZE + i;
        float2 p = fetchNode(index);
        if (p.x != INVALID_NODE)
        {
            float4 pos = mul(float4(toWorld(p, layoutType), 1), matVP);
            float d = length((pos.xy / pos.w - mouseScreenPos) * viewportSize / 2);
            if (best < 0 || d < bestDist)
            {
                best = index;
                bestDist = d;
            }
        }
    }
    return float4(best, bestDist, 0, 0);
}

// The nearest of the lines' candidates.
float4 PS_PickSecond() : COLOR
{
    float best = -1, bestDist = -1;
    [loop] for (int i = 0; i < NODES_TEX_SIZE; i++)
    {
        float2 c = tex2Dlod(pickSampler, float4((i + 0.5) / NODES_TEX_SIZE, 0.5, 0, 0)).rg;
        if (c.x >= 0 && (best < 0 || c.y < bestDist))
        {
            best = c.x;
            bestDist = c.y;
        }
    }
    return float4(best, bestDist, 0, 0);
}

technique PickNearestEuclideanFirst { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickFirst(EUCLIDEAN); } }
technique PickNearestSphericFirst { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickFirst(SPHERIC); } }
technique PickNearestHyperbolicFirst { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickFirst(HYPERBOLIC); } }

technique PickNearestEuclideanSecond { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickSecond(); } }
technique PickNearestSphericSecond { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickSecond(); } }
technique PickNearestHyperbolicSecond { pass P0 { MOVE_STATES; VertexShader = compile vs_3_0 VS_Pick(); PixelShader = compile ps_3_0 PS_PickSecond(); } }
