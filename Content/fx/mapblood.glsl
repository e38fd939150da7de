#version 130
#extension GL_ARB_shading_language_420pack : require
uniform vec4 ps_uniforms_vec4[1];
uniform sampler2D ps_s0;
layout(binding = 1) uniform sampler2D bloodTex;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
	float a = ps_uniforms_vec4[0].x;
	float bloodSat = ps_uniforms_vec4[0].y;
	vec4 floorCol = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;
	vec3 b = texture2D(bloodTex, vTexCoord0.xy).rgb * ps_uniforms_vec4[0].z * floorCol.a;
	vec3 keep = max(floorCol.rgb - b, 0.0);
	vec3 dark = mix(floorCol.rgb, vec3(0.3, 0.02, 0.02) * floorCol.a, clamp(2.0 * b.g, 0.0, 1.0));
	gl_FragColor = vec4(mix(dark, keep, bloodSat), floorCol.a) * a;
}
