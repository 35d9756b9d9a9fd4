<?xml version="1.0" encoding="utf-8"?>
<!-- GPX 1.0 to GPX 1.1: every element of the GPX 1.0 namespace moves into the GPX 1.1 namespace, the rest is copied -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:gpx10="http://www.topografix.com/GPX/1/0">

  <xsl:template match="gpx10:*">
    <xsl:element name="{local-name()}" namespace="http://www.topografix.com/GPX/1/1">
      <xsl:apply-templates select="@*|node()"/>
    </xsl:element>
  </xsl:template>

  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>

</xsl:stylesheet>
